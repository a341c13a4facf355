/*
 * Sells bullets and health packs for cash from six shop buttons. Awake seeds first-run stock,
 * Start builds the price and amount tables and collects the buttons, and Update passes taps on
 * only while the reward page is closed. A press arms a button's flag. A release on the same
 * button, if it is not dimmed, checks Total_Cash and then either completes the purchase or opens
 * the store popup. Check_LogToDone charges the cash, adds the stock in PlayerPrefs and updates the
 * counters.
 */
using System.Collections.Generic;
using UnityEngine;

public class Upgrade_Logistics : MonoBehaviour {
    /// <summary>
    /// Cash price per pack, paired by index with Logistics_Cont: indices 0 to 2 buy 20, 50 or 100
    /// bullets, and 3 to 5 buy 5, 10 or 15 health packs.
    /// </summary>
    private int[] LogisticsPrice;

    public GameObject Btn_Buy_Obj;
    public GameObject Panel_Obj;
    private List<Component> Btn_Buys;
    private List<Component> Panels;
    private int[] Logistics_Cont;
    /// <summary>
    /// Press flags per button, indexed like Btn_Buys; the loops below need at least six entries.
    /// </summary>
    public bool[] Is_Btns;
    public GUIText Text_BulletCount;
    public GUIText Text_HealthPackCount;

    private void Awake() {
        // First-run stock only: 5 health packs and 50 bullets. Later runs keep the saved counts.
        if (!PlayerPrefs.HasKey(MyGameEnums.Total_HealthPacks)) {
            PlayerPrefs.SetInt(MyGameEnums.Total_HealthPacks, 5);
        }
        if (!PlayerPrefs.HasKey(MyGameEnums.Total_Bullets)) {
            PlayerPrefs.SetInt(MyGameEnums.Total_Bullets, 50);
        }
    }

    private void Start() {
        LogisticsPrice = new int[] { 200, 400, 700, 1000, 1750, 2500, };
        Logistics_Cont = new int[] { 20, 50, 100, 5, 10, 15 };
        // The child order in the hierarchy decides which price and amount each button sells, and
        // the loops read six buttons.
        Panels = new List<Component>(Panel_Obj.GetComponentsInChildren(typeof(GUITexture)));
        Btn_Buys = new List<Component>(Btn_Buy_Obj.GetComponentsInChildren(typeof(GUITexture)));
    }

    private void Update() {
        if (!RewardNewBie.Is_InRewardPage) {
            if (Input.GetMouseButtonDown(0)) {
                ButtonEventDown(Input.mousePosition);
            }

            if (Input.GetMouseButtonUp(0)) {
                ButtonEventUp(Input.mousePosition);
            }
        }
    }

    private void ButtonEventDown(Vector3 Pos) {
        // Only arms flags; the purchase waits for the release.
        for (int i = 0; i < 6; i++) {
            if (Btn_Buys[i].GetComponent<GUITexture>().GetScreenRect().Contains(Pos)) {
                Is_Btns[i] = true;
            }
        }
    }

    private void ButtonEventUp(Vector3 Pos) {
        for (int i = 0; i < 6; i++) {
            // A purchase needs press and release inside the same button, and the button's alpha
            // must be at least 0.5, so dimmed buttons are skipped.
            if (Btn_Buys[i].GetComponent<GUITexture>().GetScreenRect().Contains(Pos) && Is_Btns[i] == true) {
                if (Btn_Buys[i].GetComponent<GUITexture>().color.a >= 0.5f) {
                    Check_LogToBuy(i);
                }
            }

            // Cleared for every button on each release, so a press that ends elsewhere is dropped.
            Is_Btns[i] = false;
        }
    }

    private void Check_LogToBuy(int i) {
        // Example: with 650 cash, pack 2 (700) opens the store popup, while pack 1 (400) leaves
        // 250 and adds 50 bullets.
        if (LogisticsPrice[i] <= PlayerPrefs.GetInt(MyGameEnums.Total_Cash)) {
            print("Have Sufficent Mony");
            Check_LogToDone(i);
        }
        else {
            print("Not Enough Money");
            RewardNewBie.myScript.GoToStore_Popup_In();
        }
    }

    private void Check_LogToDone(int i) {
        for (int item = 0; item < 6; item++) {
            // Indices below 3 add bullets and the rest add health packs. Only the pass where item
            // equals i moves any value, but Get_Prefs runs on all six passes.
            if (item < 3) {
                if (item == i) {
                    // The labels animate before PlayerPrefs changes, and the counter text then
                    // reads the new total back from PlayerPrefs.
                    Text_Up.myScript.TextUp(Menu_TheMission.myScript.Text_Money, LogisticsPrice[i]);
                    Text_Up2.myScript.TextUp(Menu_TheMission.myScript.Text_Bullets, Logistics_Cont[i], "+");
                    PlayerPrefs.SetInt(MyGameEnums.Total_Cash, PlayerPrefs.GetInt(MyGameEnums.Total_Cash) - LogisticsPrice[item]);
                    PlayerPrefs.SetInt(MyGameEnums.Total_Bullets, PlayerPrefs.GetInt(MyGameEnums.Total_Bullets) + Logistics_Cont[item]);
                    Text_BulletCount.text = "" + PlayerPrefs.GetInt(MyGameEnums.Total_Bullets);
                }
                else if (item == i) {
                    Text_Up.myScript.TextUp(Menu_TheMission.myScript.Text_Money, LogisticsPrice[i]);
                    Text_Up2.myScript.TextUp(Menu_TheMission.myScript.Text_Bullets, Logistics_Cont[i], "+");
                    PlayerPrefs.SetInt(MyGameEnums.Total_Cash, PlayerPrefs.GetInt(MyGameEnums.Total_Cash) - LogisticsPrice[item]);
                    PlayerPrefs.SetInt(MyGameEnums.Total_Bullets, PlayerPrefs.GetInt(MyGameEnums.Total_Bullets) + Logistics_Cont[item]);
                    Text_BulletCount.text = "" + PlayerPrefs.GetInt(MyGameEnums.Total_Bullets);
                }
                else if (item == i) {
                    Text_Up.myScript.TextUp(Menu_TheMission.myScript.Text_Money, LogisticsPrice[i]);
                    Text_Up2.myScript.TextUp(Menu_TheMission.myScript.Text_Bullets, Logistics_Cont[i], "+");
                    PlayerPrefs.SetInt(MyGameEnums.Total_Cash, PlayerPrefs.GetInt(MyGameEnums.Total_Cash) - LogisticsPrice[item]);
                    PlayerPrefs.SetInt(MyGameEnums.Total_Bullets, PlayerPrefs.GetInt(MyGameEnums.Total_Bullets) + Logistics_Cont[item]);
                    Text_BulletCount.text = "" + PlayerPrefs.GetInt(MyGameEnums.Total_Bullets);
                }
                Menu_TheMission.myScript.Get_Prefs();
            }
            else {
                // Health packs take the same steps against Total_HealthPacks. Example: pack 4
                // takes 1750 cash and adds 10 health packs.
                if (item == i) {
                    Text_Up.myScript.TextUp(Menu_TheMission.myScript.Text_Money, LogisticsPrice[i]);
                    Text_Up2.myScript.TextUp(Menu_TheMission.myScript.Text_HealthPacks, Logistics_Cont[i], "+");
                    PlayerPrefs.SetInt(MyGameEnums.Total_Cash, PlayerPrefs.GetInt(MyGameEnums.Total_Cash) - LogisticsPrice[item]);
                    PlayerPrefs.SetInt(MyGameEnums.Total_HealthPacks, PlayerPrefs.GetInt(MyGameEnums.Total_HealthPacks) + Logistics_Cont[item]);
                    Text_HealthPackCount.text = "" + PlayerPrefs.GetInt(MyGameEnums.Total_HealthPacks);
                }
                else if (item == i) {
                    Text_Up.myScript.TextUp(Menu_TheMission.myScript.Text_Money, LogisticsPrice[i]);
                    Text_Up2.myScript.TextUp(Menu_TheMission.myScript.Text_HealthPacks, Logistics_Cont[i], "+");
                    PlayerPrefs.SetInt(MyGameEnums.Total_Cash, PlayerPrefs.GetInt(MyGameEnums.Total_Cash) - LogisticsPrice[item]);
                    PlayerPrefs.SetInt(MyGameEnums.Total_HealthPacks, PlayerPrefs.GetInt(MyGameEnums.Total_HealthPacks) + Logistics_Cont[item]);
                    Text_HealthPackCount.text = "" + PlayerPrefs.GetInt(MyGameEnums.Total_HealthPacks);
                }
                else if (item == i) {
                    Text_Up.myScript.TextUp(Menu_TheMission.myScript.Text_Money, LogisticsPrice[i]);
                    Text_Up2.myScript.TextUp(Menu_TheMission.myScript.Text_HealthPacks, Logistics_Cont[i], "+");
                    PlayerPrefs.SetInt(MyGameEnums.Total_Cash, PlayerPrefs.GetInt(MyGameEnums.Total_Cash) - LogisticsPrice[item]);
                    PlayerPrefs.SetInt(MyGameEnums.Total_HealthPacks, PlayerPrefs.GetInt(MyGameEnums.Total_HealthPacks) + Logistics_Cont[item]);
                    Text_HealthPackCount.text = "" + PlayerPrefs.GetInt(MyGameEnums.Total_HealthPacks);
                }
                Menu_TheMission.myScript.Get_Prefs();
            }
        }
    }
}
