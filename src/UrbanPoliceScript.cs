/*
 * Hides the briefcase, bat and pistol props at start and caches the Animator. SetInPoint0 and
 * SetInPoint1 snap this object's position and rotation to the matching stand point.
 */
using UnityEngine;

public class UrbanPoliceScript : MonoBehaviour 
{
	public Animator anim;
	
	public GameObject briefCase;
	public GameObject baseballBat;
	public GameObject pistol;
	
	public Transform standPoint1;
	public Transform standPoint0;
	
	void Start () 
	{
		briefCase.SetActive (false);
		baseballBat.SetActive (false);
		pistol.SetActive (false);
		
		anim = GetComponent<Animator>();
	}
	
	public void SetInPoint1()
	{
		transform.position = standPoint1.position;
		transform.rotation = standPoint1.rotation;
	}
	
	public void SetInPoint0()
	{
		transform.position = standPoint0.position;
		transform.rotation = standPoint0.rotation;
	}
}
