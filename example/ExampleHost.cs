/*
 * Drives the game from a console. Start registers CityScene.Build as scene 0, loads it, runs one
 * frame and returns the status; Main then feeds each input line to Execute until input ends or
 * EngineHost.quitCalled is set. Execute splits a line into a command and its arguments, and Run
 * dispatches them. Every reply is any problem text followed by a fresh Status report. Arguments
 * become typed values through Parse, and objects are looked up by name through Find.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using AppodealAds.Unity.Api;

/// <summary>
/// The start: plays the engine's part for the game's scripts. It builds scene 0, runs frames, and
/// turns typed commands into what Unity would deliver, printing the status after each.
/// </summary>
public static class ExampleHost
{
    public static void Main()
    {
        Console.WriteLine(Start());
        string line;
        // The quit flag is checked before each read, so a command that quits ends the program
        // without waiting for another line.
        while (!EngineHost.quitCalled && (line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length > 0)
            {
                Console.WriteLine(Execute(line));
            }
        }
    }

    public static string Start()
    {
        EngineHost.RegisterScene(0, CityScene.Build);
        EngineHost.LoadScene(0);
        EngineHost.Frame();
        return Status();
    }

    public static string Execute(string line)
    {
        // Empty entries are dropped, so repeated spaces add no empty arguments. A line of only
        // spaces leaves no words, and words[0] then throws IndexOutOfRangeException, which is
        // caught below.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string problem;
        try
        {
            problem = Run(words[0], words.Skip(1).ToArray());
        }
        catch (Exception error) when (error is FormatException || error is IndexOutOfRangeException || error is NullReferenceException)
        {
            // Only these reading errors become a message; any other exception leaves Execute.
            problem = "cannot read \"" + line + "\": " + error.Message;
        }
        // With no problem the reply is just the status. Otherwise a line such as "no object Cab"
        // comes first.
        return (problem == null ? string.Empty : problem + "\n") + Status();
    }

    private static string Run(string command, string[] args)
    {
        // The player is fetched for every command, so none works without an object named
        // MainPlayer. Without it the NullReferenceException is reported as unreadable input.
        PlayerScript player = Player();
        if (command == "wait")
        {
            // "wait 0.5" runs the engine for half a second. The invariant culture makes the
            // decimal mark always a dot.
            EngineHost.Run(float.Parse(args[0], CultureInfo.InvariantCulture));
        }
        else if (command == "at")
        {
            GameObject target = Find(args[0]);
            if (target == null)
            {
                return "no object " + args[0];
            }
            // The height is kept: "at Walker 3 4" moves Walker to x 3, z 4 at its old y.
            target.transform.position = new Vector3((float)Parse(args[1], typeof(float)), target.transform.position.y, (float)Parse(args[2], typeof(float)));
        }
        else if (command == "move" || command == "release")
        {
            // The joystick in hand: the foot one, or the shoot one with a gun out.
            if (!new[] { player.joystickScript, player.joystickShootScript }.Any(each => each.isActiveAndEnabled && each.activated))
            {
                // With no joystick that is active, enabled and activated, a move or release is not
                // passed on to the player script.
                return "no joystick is in use";
            }
            if (command == "move")
            {
                player.MovingByJoyStick((Vector2)Parse(args[0], typeof(Vector2)));
            }
            else
            {
                player.StartStopAnimation();
            }
        }
        else if (command == "set")
        {
            // Splits at the last dot: "PlayerScript.currentHealth 50" gives owner PlayerScript and
            // field currentHealth, with 50 as the value.
            return Set(args[0].Substring(0, args[0].LastIndexOf('.')), args[0].Substring(args[0].LastIndexOf('.') + 1), args[1]);
        }
        else
        {
            GameObject target = Find(command);
            if (target == null)
            {
                return "no object " + command;
            }
            // Any other first word is an object name, as in "Walker SetActive false": the second
            // word is the method and the rest are its arguments.
            return Call(target, args[0], args.Skip(1).ToArray());
        }
        return null;
    }

    // A script's method as a button, a trigger or another script would call it; else the
    // object's own (SetActive).
    private static string Call(GameObject target, string methodName, string[] args)
    {
        // Scripts are searched in component order. The first whose type EngineHost.ScriptMethod
        // finds a method for, by name and argument count, wins.
        MethodInfo method = target.GetComponents<MonoBehaviour>()
            .Select(each => EngineHost.ScriptMethod(each.GetType(), methodName, args.Length)).FirstOrDefault(each => each != null);
        bool onScript = method != null;
        // Falls back to GameObject's own public methods, matched the same way, such as SetActive
        // with one argument.
        method = method ?? typeof(GameObject).GetMethods().FirstOrDefault(each => each.Name == methodName && each.GetParameters().Length == args.Length);
        if (method == null)
        {
            return "no method " + methodName + " with " + args.Length + " arguments on " + target.name;
        }
        object[] values = method.GetParameters().Select((each, index) => Parse(args[index], each.ParameterType)).ToArray();
        if (onScript)
        {
            // A script method is delivered by SendMessage on the object, while a GameObject method
            // is invoked directly.
            target.SendMessage(methodName, values);
        }
        else
        {
            method.Invoke(target, values);
        }
        return null;
    }

    // A static of a type that code outside these files sets, or a field of an object's script.
    private static string Set(string owner, string fieldName, string value)
    {
        // A type with this simple name anywhere in the game's assembly takes precedence over an
        // object of the same name. Only that type's static fields, public or not, are tried.
        Type type = typeof(PlayerScript).Assembly.GetTypes().FirstOrDefault(each => each.Name == owner);
        FieldInfo field;
        if (type != null)
        {
            field = type.GetField(fieldName, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            field?.SetValue(null, Parse(value, field.FieldType));
            return field == null ? "no static " + fieldName + " on " + owner : null;
        }
        GameObject target = Find(owner);
        // A missing object leaves script null, which is reported like a missing field. Otherwise
        // the first script with a public field of that name is set.
        MonoBehaviour script = target?.GetComponents<MonoBehaviour>().FirstOrDefault(each => each.GetType().GetField(fieldName) != null);
        if (script == null)
        {
            return "no field " + fieldName + " on " + owner;
        }
        field = script.GetType().GetField(fieldName);
        field.SetValue(script, Parse(value, field.FieldType));
        return null;
    }

    // A number, true/false, X,Y, a text, or an object's name giving its GameObject, Transform or
    // the component of the parameter's type.
    private static object Parse(string text, Type type)
    {
        if (type == typeof(Vector2))
        {
            string[] parts = text.Split(',');
            return new Vector2(float.Parse(parts[0], CultureInfo.InvariantCulture), float.Parse(parts[1], CultureInfo.InvariantCulture));
        }
        if (type == typeof(GameObject))
        {
            return Find(text);
        }
        if (typeof(Component).IsAssignableFrom(type))
        {
            // Picks the named object's first component of the wanted type. An unknown name makes
            // Find return null and throws NullReferenceException.
            return Find(text).GetComponents<Component>().FirstOrDefault(type.IsInstanceOfType);
        }
        // Underscores become spaces, so one argument can carry a text such as Find_the_boss.
        // Numbers and true or false convert by the target type.
        return Convert.ChangeType(text.Replace('_', ' '), type, CultureInfo.InvariantCulture);
    }

    // Any object of the scene, switched on or off.
    private static GameObject Find(string name)
    {
        return EngineHost.objects.FirstOrDefault(each => each.name == name);
    }

    private static PlayerScript Player()
    {
        return Find("MainPlayer").GetComponent<PlayerScript>();
    }

    public static string Status()
    {
        PlayerScript player = Player();
        StringBuilder status = new StringBuilder();
        string[] icons = { "Hand", "Bat", "Pistol", "Rifle", "Car", "Strike", "Shoot" };
        int stars = player.stars.activeSelf ? player.stars.GetComponentsInChildren<UnityEngine.UI.Image>().Count(each => each.color.Equals(Color.yellow)) : 0;
        GameObject car = player._CarGangedForDrive;
        status.AppendFormat(CultureInfo.InvariantCulture, "time {0:0.00} | player {1} | health {2} bar {3:0.00} | {4} | ammo {5}{6} | weapon {7} | icons {8} | stars {9} | clock {10} | run {11:0.00}\n",
            Time.time, player.animControll.lastTrigger, PlayerScript.currentHealth, player.healthSlider.value, player.currentMoneyText.text,
            player.bulletText.text, player.bulletText.enabled ? string.Empty : " hidden", PlayerScript._WeaponState,
            string.Join(",", icons.Where(each => Find("Icon" + each).activeSelf)), stars, player.currentTimeText.text, player.sliderRun.fillAmount);
        status.AppendFormat(CultureInfo.InvariantCulture, "car {0} | driving {1} | traffic {2} | joysticks {3} | alarm {4} | police voice {5}\n",
            player._CarGangedNav ? player._CarGangedNav.name : "none", PlayerScript._IsCarControll ? car.name + " drag " + car.GetComponent<Rigidbody>().drag.ToString(CultureInfo.InvariantCulture) : "no",
            player.cars.activeSelf ? "on" : "off", player.joystickScript.activated ? "on" : "off",
            Sound(player, 1) || Sound(player, 2) ? "on" : "off", Sound(player, 10) ? "on" : "off");
        status.AppendFormat("mission \"{0}\" | help \"{1}\" | game over {2}{3} | ads {4}\n", player.missionInfo.text,
            player.textImageMessageHelp.activeSelf ? player.textImageMessageHelp.GetComponentInChildren<UnityEngine.UI.Text>().text : string.Empty,
            GameControllerScript._IsGameOver ? "yes" : "no", player.canvasGameOver.activeSelf ? " (panel shown)" : string.Empty, string.Join(",", Appodeal.shown));
        // Lists the two extra police cars, the first extra car and the helicopter, keeping only
        // those active themselves.
        GameObject[] police = player.policeCarAdditional.Concat(new[] { player.policeCarFirstAdditional, player.helicopter }).Where(each => each.activeSelf).ToArray();
        status.AppendFormat("radar markers {0} | car radar markers {1} | police out {2}\n", Find("Radar").GetComponent<RadarScript>().markers.Count,
            player.GetComponent<RadarCarScript>().markers.Count, police.Length == 0 ? "none" : string.Join(",", police.Select(each => each.name)));
        foreach (WalkinPersonScript person in EngineHost.objects.Select(each => each.GetComponent<WalkinPersonScript>()).Where(each => each != null))
        {
            PoliceWalkScript pistol = person.GetComponent<PoliceWalkScript>();
            // Checks run in order: hidden when inactive in the hierarchy, even if dead; then down
            // when dead; then pistol while an enabled PoliceWalkScript is attached; else up.
            string state = !person.gameObject.activeInHierarchy ? "hidden" : person.isDead ? "down" : pistol && pistol.enabled ? "pistol" : "up";
            status.AppendFormat("{0} health {1} {2} {3} route {4} point {5} | ", person.name, person.currentHealth, state,
                person.GetComponent<Animator>().lastTrigger, person.currentLine, person.currentPoint);
        }
        UrbanPoliceScript urban = Find("UrbanPolice").GetComponent<UrbanPoliceScript>();
        status.AppendFormat("UrbanPolice at {0} items {1}", urban.transform.position, urban.briefCase.activeSelf ? "shown" : "hidden");
        return status.ToString();
    }

    private static bool Sound(PlayerScript player, int index)
    {
        return player.GetComponents<AudioSource>()[index].isPlaying;
    }
}
