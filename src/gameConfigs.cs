/// <summary>
/// PlayerPrefs keys of the game's settings.
/// </summary>
public class gameConfigs {
    public static string NoAdsDone = "NoAdsDone";
}
