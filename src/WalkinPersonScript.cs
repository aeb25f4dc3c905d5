/*
 * Drives a pedestrian that walks a chain of waypoint lines, reacts to the player's distance by
 * walking, idling, squaring up or jabbing, and goes through hit, death, lying and stand-up states.
 * Update polls on timers: every 0.1 s it re-aims the NavMeshAgent at the current waypoint, and
 * every 0.15 s it picks a behaviour from the player distance. OnTriggerEnter advances the waypoint
 * index and applies player strikes and bullets. These start coroutines that set and clear
 * isByDamage and isDead, and the Set* methods check those flags so a hurt or dead figure ignores
 * behaviour changes. Damage also raises PlayerScript's static star level, and a policeman hands
 * control to PoliceWalkScript instead of lying down.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class WalkinPersonScript : MonoBehaviour
{
    private Animator anim;
    private NavMeshAgent nav;

    /// <summary>
    /// Found by name in Start; used for distances and LookAt, and its PlayerScript receives
    /// SetStars calls.
    /// </summary>
    private Transform destinationPlayer; 

    /// <summary>
    /// SetWalking, SetIdle and SetReadyFight each act only when their flag would change, so Update
    /// can call them every tick without retriggering animations.
    /// </summary>
    private bool isWalk;
    private bool isReadyFight;
    private bool isJabbing;

    private SphereCollider jabSphereCollider;
    private BoxCollider bodyBoxCollider;
    private ParticleSystem bloodParticleSystem;

    public GameObject[] lineList;
    /// <summary>
    /// Child Transforms of the current line; index 0 is the line object itself because
    /// GetComponentsInChildren includes the parent, which is why route indices start at 1.
    /// </summary>
    private Transform[] points;

    public int currentLine = 0;
    public int currentPoint = 1;

    public bool isPoliceMan = false;

	[HideInInspector]
	public int _ZoneNumber = 0;
	[HideInInspector]
	public bool isInShootingZone = false;
	
    public int currentHealth = 100;
	
	public bool canFight = true;

    public bool isMale = true;

	public GameObject moneyPack;

    /// <summary>
    /// Replaced in Start by the inspector value of currentHealth and used as the health restored on
    /// revival.
    /// </summary>
    private int startHealth = 10;

    private AudioSource strikeAudio;
    private AudioSource painAudio;
    private AudioSource pain2Audio;
    private AudioSource insultAudio;

    /// <summary>
    /// Turns false only when there is a single line, making the figure walk that line back and
    /// forth.
    /// </summary>
    private bool isGoingForward = true;
    public bool _IsRunAway = false;

    private float time;
    private float time1;
    public float distance;
    /// <summary>
    /// Player x + z from the previous distance check; the figure turns to face the player only when
    /// this sum changed and is nonzero.
    /// </summary>
    private float mainPlayerLastPosition;
    private float mainPlayerCurrentPosition;
	
	/// <summary>
	/// Static, so kills by every pedestrian add to one shared count.
	/// </summary>
	public static int _CountStrikedByHandMan = 0;

    /// <summary>
    /// Hash of the last waypoint trigger entered, so lingering in or re-entering the same trigger
    /// doesn't advance the route twice.
    /// </summary>
    private int hashCollider;

    private bool isByDamage = false;

    public bool isDead = false;
	private bool isDeadLay = false;
	
	/// <summary>
	/// Re-enabling a figure that died brings it back to a living, walking state: flags cleared,
	/// depleted health restored, blood stopped, physics and body collider on, any money pack hidden
	/// and dropped.
	/// </summary>
	void OnEnable()
	{
        if (isWalk)
            anim.SetTrigger("Walk");
        if (isDead || isDeadLay)
        {
			isDeadLay = false;
			
			isByDamage = false;
			
            isDead = false;
			
            isWalk = false;
			
            // Only depleted health is reset; a figure left with 40 keeps 40.
            if (currentHealth <= 0)
                currentHealth = startHealth;
			
            bloodParticleSystem.Stop();
            GetComponent<Rigidbody>().isKinematic = false;
            bodyBoxCollider.enabled = true;
			
            SetWalking();
			
			if (moneyPack != null)
			{
				moneyPack.SetActive(false);
				// Dropping the reference means the pack is never shown again for this figure.
				moneyPack = null;
			}
        }
	}
    // Use this for initialization
    void Start()
    {
        // Recorded before anything can lower health, so revivals return to the inspector value.
        startHealth = currentHealth;
        anim = GetComponent<Animator>();

        destinationPlayer = GameObject.Find("MainPlayer").transform;
        nav = GetComponent<NavMeshAgent>();

        // The sphere is the jab hit area and stays off except during SetJab's strike window.
        if (GetComponent<SphereCollider>())
        {
            jabSphereCollider = GetComponent<SphereCollider>();
            jabSphereCollider.enabled = false;
        }
        bodyBoxCollider = GetComponent<BoxCollider>();
        bodyBoxCollider.enabled = true;

        if (GetComponentsInChildren<ParticleSystem>().GetLength(0) > 0)
        {
            bloodParticleSystem = GetComponentsInChildren<ParticleSystem>()[0];
            bloodParticleSystem.Stop();
        }

        SetWalking();

        if (lineList[currentLine])
        {
            points = lineList[currentLine].GetComponentsInChildren<Transform>();
        }
		
		if (moneyPack != null)
		{
			moneyPack.SetActive(false);
		}
		
        // Audio sources are taken by order: strike, pain, second pain, insult, so the object needs
        // at least four.
        strikeAudio = GetComponents<AudioSource>()[0];
        painAudio = GetComponents<AudioSource>()[1];
        pain2Audio = GetComponents<AudioSource>()[2];
        insultAudio = GetComponents<AudioSource>()[3];
    }

    void Update()
    {
        // Once the player is dead every pedestrian stops and idles.
        if (PlayerScript._IsDead)
        {
            SetIdle();
            return;
        }

		if (isDead)
		{
			if (isDeadLay)
			{
				// Keeps a lying body in its pose by re-firing Dead_Lay whenever the animator
				// leaves that state.
				if (!anim.GetCurrentAnimatorStateInfo(0).IsName("dyi_lay"))
				{
					anim.SetTrigger("Dead_Lay");
				}
			}
		}
		
        // Re-sends the current waypoint every 0.1 s, so a change of currentPoint in OnTriggerEnter
        // takes effect within one interval.
        if (!isDead
            && isWalk && time + 0.1f < Time.time)
        {
            nav.enabled = true;
            nav.destination = points[currentPoint].position;

            time = Time.time;
        }

        // Distance bands, checked in order: under 2 jab, under 3.5 ready stance, under 5 idle,
        // otherwise walk. The first two apply only to fighters that aren't police; non-fighters
        // stop only closer than 1.5. Example: a fighting policeman at 1.8 skips both fight bands
        // and idles.
        if (!isDead
&& !isJabbing && !isByDamage
            && time1 + 0.15f < Time.time)
        {
            time1 = Time.time;

            distance = Vector3.Distance(transform.position, destinationPlayer.position);

            mainPlayerCurrentPosition = destinationPlayer.position.x + destinationPlayer.position.z;


            if (canFight
                && distance < 2 && !isPoliceMan)
            {
                // SetJab sets isJabbing before its first wait, so this branch is skipped on later
                // ticks until the jab finishes.
                StartCoroutine(SetJab());
                if (
                    mainPlayerCurrentPosition != mainPlayerLastPosition
                    && mainPlayerCurrentPosition != 0
                    )
                    transform.LookAt(destinationPlayer);
            }
            else if (canFight
                    && distance < 3.5f && !isPoliceMan)
            {
                SetReadyFight();
                if (
                    mainPlayerCurrentPosition != mainPlayerLastPosition
                    && mainPlayerCurrentPosition != 0
                    )
                    transform.LookAt(destinationPlayer);
            }
            else if (canFight
                && distance < 5)
            {
                SetIdle();
                if (
                    mainPlayerCurrentPosition != mainPlayerLastPosition
                    && mainPlayerCurrentPosition != 0
                    )
                    transform.LookAt(destinationPlayer);
            }
            else if (!canFight
                && distance < 1.5f)
            {
                SetIdle();
                if (
                    mainPlayerCurrentPosition != mainPlayerLastPosition
                    && mainPlayerCurrentPosition != 0
                    )
                    transform.LookAt(destinationPlayer);
            }
            else
            {
                // Farther away the route resumes; repeat calls do nothing while already walking.
                SetWalking();
            }

            // Stored after every check so the next tick can tell whether the player moved.
            mainPlayerLastPosition = mainPlayerCurrentPosition;
        }
    }

    public void SetWalking()
    {
        if (!isDead && !isWalk && !isByDamage)
        {
            anim.SetTrigger("Walk");
            nav.Resume();

            isWalk = true;
            isReadyFight = false;
        }
    }

    public void SetIdle()
    {
        // Only leaves the walking state, so a figure in ready stance is not sent to idle by this.
        if (!isDead && isWalk && !isByDamage)
        {
            anim.SetTrigger("Idle");

            nav.Stop();

            isWalk = false;
            isReadyFight = false;

            if (!isMale)
            {
                insultAudio.Play();
            }
        }
    }

    public void SetReadyFight()
    {
        if (!isDead && !isReadyFight && !isByDamage)
        {
            anim.SetTrigger("ReadyFight");

            insultAudio.Play();

            nav.Stop();

            isWalk = false;
            isReadyFight = true;
        }
    }


    /// <summary>
    /// Timeline: 0.5 s wind-up, Jab trigger, 0.5 s, the sphere collider live for 0.5 s, then 1 s
    /// recovery. A hit or death during a wait skips the later stages, but isJabbing is still
    /// cleared so Update can choose again.
    /// </summary>
    public IEnumerator SetJab()
    {
        if (!isDead && !isJabbing && !isByDamage)
        {
            isJabbing = true;
			
			yield return new WaitForSeconds(0.5f);
			
			if (!isDead  && !isByDamage)
			{
				anim.SetTrigger("Jab");
				yield return new WaitForSeconds(0.5f);
			}
			
			if (!isDead  && !isByDamage)
			{
				jabSphereCollider.enabled = true;
				
				yield return new WaitForSeconds(0.5f);
				
				jabSphereCollider.enabled = false;
				
				yield return new WaitForSeconds(1f);
			}
			
            isJabbing = false;
			
            SetReadyFight();
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "PeopleWayPoint")
        {
            // Reads each waypoint trigger once on arrival; the hash guards against counting it
            // again.
            if (other.GetHashCode() != hashCollider)
            {
                hashCollider = other.GetHashCode();

                WayPointCarScript wayPointCarLocal = other.gameObject.GetComponent<WayPointCarScript>();

                // Only waypoints whose parent is the current line move the route on.
                if (wayPointCarLocal
                    && wayPointCarLocal.gameObject.transform.parent.gameObject.Equals(lineList[currentLine]))
                {
                    if (isGoingForward)
                        currentPoint = currentPoint + 1;
                    else
                    {
                        currentPoint = currentPoint - 1;
                        // Walking backward onto index 0, the line object itself, turns the figure
                        // forward again at point 2.
                        if (currentPoint <= 0)
                        {
                            isGoingForward = true;
                            currentPoint = 2;
                        }
                    }

                    if (currentPoint >= points.GetLength(0))
                    {
                        currentPoint = 1;
                        currentLine = currentLine + 1;

                        if (currentLine >= lineList.GetLength(0))
                        {
                            currentLine = 0;

                            if (lineList.GetLength(0) == 1)
                            {
                                isGoingForward = false;
                                currentPoint = points.GetLength(0) - 2;
                            }
                        }
                        points = lineList[currentLine].GetComponentsInChildren<Transform>();
                    }
                }
            }
        }

        else if (PlayerScript._IsJabStrikeShootNow
            && !isDead && !isByDamage
            && other.gameObject.tag == "Player"
            && other.ToString().Contains("SphereCollider"))
        {
            // Clearing the shared strike flag keeps one strike from landing on another figure or
            // on this one twice.
            PlayerScript._IsJabStrikeShootNow = false;

            if (isPoliceMan)
            {
                // A struck policeman switches to pistol mode at once.
                SwitchToPoliceWithPistol();
            }

            // Damage is 35 times one plus the weapon state: state 0 takes 35 and state 1 takes 70,
            // so 100 health drops to 30, then to -40.
            currentHealth = currentHealth - 35 * (PlayerScript._WeaponState + 1);
            // Hitting with weapon state 1 raises the stars to 2 and stamps the time.
            if (PlayerScript._WeaponState == 1
                && PlayerScript._CurrentStar < 2)
            {
                PlayerScript._CurrentStar = 2;

                PlayerScript._Star2LastTimeSet = Time.time;
                destinationPlayer.gameObject.GetComponent<PlayerScript>().SetStars();
            }

            other.transform.LookAt(transform);

            strikeAudio.Play();

            // Surviving gives the hurt reaction; otherwise the figure dies and the restart
            // sequence begins.
            if (currentHealth > 0)
            {
                StartCoroutine(TakeDamageFromJab());
            }
            else
            {
                TakeDead();

                StartCoroutine(RestartFromDead());
            }
            
        }

        else if (PlayerScript._IsJabStrikeShootNow
            && !isDead
            && other.gameObject.tag == "BulletPlayer")
        {
            PlayerScript._IsJabStrikeShootNow = false;

            // -300 marks a bullet death: being below -200 keeps the body down for 30 s in
            // RestartFromDead instead of 6.
            currentHealth = -300;
			
			if (!isPoliceMan)
			{
				TakeDead();
			}
			
			StartCoroutine(RestartFromDead());
			
			Rigidbody bulletRigidbody = other.gameObject.GetComponent<Rigidbody>();
			
			// Freezes the bullet where it hit.
			if (!bulletRigidbody.isKinematic)
			{
				bulletRigidbody.isKinematic = true;
				bulletRigidbody.velocity = Vector3.zero;
			}
			
            // Any bullet hit raises the stars to at least 3.
            if (PlayerScript._CurrentStar < 3)
            {
                PlayerScript._CurrentStar = 3;
                destinationPlayer.gameObject.GetComponent<PlayerScript>().SetStars();
            }
			
        }
		
        
    }

    /// <summary>
    /// Holds isByDamage for 1 s while the hit plays, with blood and pain (after 0.25 s) only for
    /// living civilians, then returns them to the ready stance; while the flag is set, Update and
    /// the Set* methods do nothing.
    /// </summary>
    public IEnumerator TakeDamageFromJab()
    {
        isByDamage = true;
        nav.Stop();
        anim.SetTrigger("TakeJab");
		
        if (!isDead && !isPoliceMan)
        {
            bloodParticleSystem.Play();
        }
		
		yield return new WaitForSeconds(0.25f);
		
		if (!isDead && !isPoliceMan)
        {
            painAudio.Play();
        }

		yield return new WaitForSeconds(0.75f);
		
		if (!isDead  && !isPoliceMan)
		{
			anim.SetTrigger("ReadyFight");
		}
		
		isByDamage = false;
    }

    public void TakeDead()
    {
        isDead = true;
        nav.Stop();
        anim.SetTrigger("Dead");
        painAudio.Play();

        if (bloodParticleSystem != null)
        {
            bloodParticleSystem.Play();
        }

        // The body is made kinematic and its box collider turned off, so it no longer moves
        // physically or takes strikes.
        GetComponent<Rigidbody>().isKinematic = true;
        bodyBoxCollider.enabled = false;

        // Any death raises the stars to at least 1.
        if (PlayerScript._CurrentStar < 1)
        {
            PlayerScript._CurrentStar = 1;
            destinationPlayer.gameObject.GetComponent<PlayerScript>().SetStars();
        }
    }

    /// <summary>
    /// After 1 s the kill is counted and any money pack shown. A policeman switches to pistol mode
    /// after another second and stops there. Others lie down 2 s later, stay 30 s after a bullet or
    /// 6 s otherwise, get health and physics back, stand up, and walk 2.5 s later.
    /// </summary>
    public IEnumerator RestartFromDead()
    {
        yield return new WaitForSeconds(1);
		
		_CountStrikedByHandMan++;
		// When the shared count reaches 3 and stars are at most 2, stars are set to 2 and the
		// count restarts; above 2 stars the count keeps growing.
		if (_CountStrikedByHandMan >= 3 && PlayerScript._CurrentStar <= 2)
		{
			PlayerScript._CurrentStar = 2;
			_CountStrikedByHandMan = 0;
			
			PlayerScript._Star2LastTimeSet = Time.time;
		}
		
		if (moneyPack != null)
		{
			moneyPack.SetActive(true);
		}
		
        if (isPoliceMan)
        {
            yield return new WaitForSeconds(1);

            SwitchToPoliceWithPistol();

            yield break;
        }

        distance = Vector3.Distance(transform.position, destinationPlayer.position);
        yield return new WaitForSeconds(2);
        anim.SetTrigger("Dead_Lay");
		isDeadLay = true;
		
		if (currentHealth < -200)
		{
			yield return new WaitForSeconds(30);
		}		
		else
		{
			yield return new WaitForSeconds(6);
		}
		
		
		isDeadLay = false;
		
        currentHealth = startHealth;
        bloodParticleSystem.Stop();
        GetComponent<Rigidbody>().isKinematic = false;
        bodyBoxCollider.enabled = true;
		
        anim.SetTrigger("StandUp");

        yield return new WaitForSeconds(2.5f);

        isByDamage = false;

        isDead = false;

        isWalk = false;
        SetWalking();

        // Hidden and dropped once the figure is up, so a pack appears for only one death.
        if (moneyPack != null)
        {
            moneyPack.SetActive(false);
            moneyPack = null;
        }
    }

    public void AccidentByCar(int damage)
    {
        // Health is lowered at once, but the death check waits until the slip sequence ends.
        currentHealth = currentHealth - damage;

        StartCoroutine(RestartAfterAccidentByCar());
    }

    public IEnumerator RestartAfterAccidentByCar()
    {
        // For 4 s the figure is hurt and its body collider off, so strikes and behaviour changes
        // are ignored.
        isByDamage = true;
        nav.Stop();
        GetComponent<BoxCollider>().enabled = false;

        pain2Audio.Play();
        anim.SetTrigger("Slip");
        yield return new WaitForSeconds(3.5f);

        anim.SetTrigger("Idle");

        yield return new WaitForSeconds(0.5f);
        // A figure killed during the slip keeps its own death and restart.
        if (isDead)
        {
            yield break;
        }
        GetComponent<BoxCollider>().enabled = true;
        isByDamage = false;
		
		
		// Only health below zero kills: 10 health hit for 10 leaves 0 and the figure gets up. A
		// car death sets stars to 2 when they are at most 2.
		if (currentHealth < 0)
        {
            if (PlayerScript._CurrentStar <= 2)
            {
                PlayerScript._CurrentStar = 2;
                PlayerScript._Star2LastTimeSet = Time.time;
            }

            TakeDead();

            StartCoroutine(RestartFromDead());
        }
    }

    public void SwitchToPoliceWithPistol()
    {
        // A living policeman hands control to its PoliceWalkScript. Then every living Enemy-tagged
        // object with this script has it disabled, and its PoliceWalkScript enabled if present.
        if (isPoliceMan)
        {
            if (!isDead)
            {
                GetComponent<PoliceWalkScript>().enabled=true;

                GetComponent<WalkinPersonScript>().enabled = false;
            }
			
			foreach (GameObject eachEnemyBoy in GameObject.FindGameObjectsWithTag("Enemy"))
			{
				if (eachEnemyBoy.GetComponent<WalkinPersonScript>()
					&& !eachEnemyBoy.GetComponent<WalkinPersonScript>().isDead)
				{
					if (eachEnemyBoy.GetComponent<PoliceWalkScript>())
					{
						eachEnemyBoy.GetComponent<PoliceWalkScript>().enabled = true;
					}
					
					if (eachEnemyBoy.GetComponent<WalkinPersonScript>())
					{
						eachEnemyBoy.GetComponent<WalkinPersonScript>().enabled = false;
					}
				}
			}
        }
    }
}
