/*
 * Holds the game's fixed help and mission texts as public static string arrays that other code
 * reads by index. Each array has one entry, so only index 0 yields a line, and any other index
 * throws IndexOutOfRangeException.
 */
using UnityEngine;

public class TalkigsScript : MonoBehaviour
{
    // One line per language, indexed by GameControllerScript._currentLang.
    public static string[] HelicopterMessage = { "A police helicopter is after you!" };
    public static string[] HospitalMessage = { "You are badly hurt. Get to a hospital." };
    public static string[] ExitMenuMessage = { "Press Back to open the exit menu." };
    /// <summary>
    /// Fifteen mission texts follow, Mission1String to Mission15String. The last one is the line
    /// for when all missions are done.
    /// </summary>
    public static string[] Mission1String = { "Find the target marked on the radar." };
    public static string[] Mission2String = { "Go to the next point on the radar." };
    public static string[] Mission3String = { "Take a car and drive to the marker." };
    public static string[] Mission4String = { "Pick up the briefcase." };
    public static string[] Mission5String = { "Bring the briefcase to the marker." };
    public static string[] Mission6String = { "Get a weapon from the shop." };
    public static string[] Mission7String = { "Deal with the gang at the marker." };
    public static string[] Mission8String = { "Lose the police." };
    public static string[] Mission9String = { "Meet your contact." };
    public static string[] Mission10String = { "Steal the car at the marker." };
    public static string[] Mission11String = { "Collect the money." };
    public static string[] Mission12String = { "Get to the docks." };
    public static string[] Mission13String = { "Escape from the city." };
    public static string[] Mission14String = { "Find the boss." };
    public static string[] Mission15String = { "All missions done. The city is yours." };
}
