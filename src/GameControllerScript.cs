using UnityEngine;

public class GameControllerScript : MonoBehaviour
{
    // Index into every TalkigsScript array; English is the only language, 0.
    public static int _currentLang;
    public static int _currentWayPoint;
    public static bool _IsGameOver;

    public static void SetGameOver(bool isGameOver)
    {
        _IsGameOver = isGameOver;
    }
}
