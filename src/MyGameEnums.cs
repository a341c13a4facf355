/// <summary>
/// PlayerPrefs keys. Each key's text is its name; an array's keys are its name and index.
/// </summary>
public class MyGameEnums {
    public static string Total_Cash = "Total_Cash";
    public static string Total_Gold = "Total_Gold";
    public static string Total_Bullets = "Total_Bullets";
    public static string Total_HealthPacks = "Total_HealthPacks";
    public static string Selected_Armour = "Selected_Armour";
    public static string Ul_Level1_Count = "Ul_Level1_Count";
    public static string[] Ul_Sniper_Count = Keys("Ul_Sniper_Count", 10);
    public static string[] Ul_Armour_Count = Keys("Ul_Armour_Count", 6);
    public static string[] Armour_Strength = Keys("Armour_Strength", 6);

    private static string[] Keys(string name, int count) {
        string[] keys = new string[count];
        for (int i = 0; i < count; i++) {
            keys[i] = name + i;
        }
        return keys;
    }
}
