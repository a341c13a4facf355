using UnityEngine;

/// <summary>
/// The menu's balances: the saved cash, gold, bullets and health packs, shown from the first frame
/// and again whenever a store calls Get_Prefs.
/// </summary>
public class Menu_TheMission : MonoBehaviour {
    public static Menu_TheMission myScript;
    public GUIText Text_Money;
    public GUIText Text_Gold;
    public GUIText Text_Bullets;
    public GUIText Text_HealthPacks;

    private void Awake() {
        myScript = this;
    }

    private void Start() {
        Get_Prefs();
    }

    public void Get_Prefs() {
        Text_Money.text = "" + PlayerPrefs.GetInt(MyGameEnums.Total_Cash);
        Text_Gold.text = "" + PlayerPrefs.GetInt(MyGameEnums.Total_Gold);
        Text_Bullets.text = "" + PlayerPrefs.GetInt(MyGameEnums.Total_Bullets);
        Text_HealthPacks.text = "" + PlayerPrefs.GetInt(MyGameEnums.Total_HealthPacks);
    }
}
