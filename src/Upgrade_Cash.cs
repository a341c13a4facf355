/*
 * Sells in-game cash, either for gold or through real-money purchases. Presses on Btn1, Btn2, Btn3
 * and Btn5 start purchases of allSkus entries 1, 2, 3 and 4 through GoogleIAB, and all input is
 * blocked while RewardNewBie's reward page flag is set. On the gold path, Check_CashToBuy checks
 * Total_Gold against a pack's price. It then either hands the pack to Check_CashToDone, which
 * moves gold to cash in PlayerPrefs and animates both labels, or opens the store popup.
 */
using System.Collections.Generic;
using UnityEngine;

public class Upgrade_Cash : MonoBehaviour {
    /// <summary>
    /// Gold cost per pack, paired by index with Cash_Cont: 5 gold buys 1500 cash, and so on up to
    /// 1000 gold for 300000.
    /// </summary>
    private int[] CashPrice;
    public GameObject Btn_Buy_Obj;
    public GameObject Panel_Obj;
    private List<Component> Btn_Buys;
    private List<Component> Panels;
    private int[] Cash_Cont;
    public bool[] Is_Btns;
    public GUITexture Btn1;
    public GUITexture Btn2;
    public GUITexture Btn3;
    public GUITexture Btn4;
    public GUITexture Btn5;
    public GUITexture Btn6;

    private void Awake() {

    }

    private void Start() {
        // Both tables are built in Start, so the gold path reads them only after Start has run.
        CashPrice = new int[] { 5, 20, 50, 100, 500, 1000, };
        Cash_Cont = new int[] { 1500, 6000, 15000, 30000, 150000, 300000 };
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
        if (Btn1.GetScreenRect().Contains(Pos)) {
            print("1");
            GoogleIAB.purchaseProduct(InAppPurchaseManager.allSkus[1]);
        }
        if (Btn2.GetScreenRect().Contains(Pos)) {
            print("2");
            GoogleIAB.purchaseProduct(InAppPurchaseManager.allSkus[2]);
        }
        if (Btn3.GetScreenRect().Contains(Pos)) {
            print("3");
            GoogleIAB.purchaseProduct(InAppPurchaseManager.allSkus[3]);
        }
        // Btn5 starts the purchase at allSkus index 4.
        if (Btn5.GetScreenRect().Contains(Pos)) {
            print("4");
            GoogleIAB.purchaseProduct(InAppPurchaseManager.allSkus[4]);
        }

    }

    private void ButtonEventUp(Vector3 Pos) {

    }

    /// <summary>
    /// Gold must be at least the pack's price. With 30 gold, pack 2 (50 gold) opens the store
    /// popup, while pack 1 (20 gold) goes on to the transfer. An i outside 0 to 5 throws on the
    /// CashPrice index.
    /// </summary>
    private void Check_CashToBuy(int i) {
        if (PlayerPrefs.GetInt(MyGameEnums.Total_Gold) >= CashPrice[i]) {
            print("Have Sufficent Mony");
            Check_CashToDone(i);
        }
        else {
            RewardNewBie.myScript.GoToStore_Popup_In();
        }
    }

    /// <summary>
    /// Only the pass where pack equals i moves any value. Get_Prefs still runs on all six passes.
    /// An i outside 0 to 5 changes no balance.
    /// </summary>
    private void Check_CashToDone(int i) {
        for (int pack = 0; pack < 6; pack++) {
            // Packs below 3 and the rest take the same steps; the split only groups them.
            if (pack < 3) {
                if (pack == i) {
                    // The labels animate before PlayerPrefs changes, showing the gold cost and a
                    // "+" cash gain. Example: pack 2 takes 50 gold and adds 15000 cash.
                    Text_Up.myScript.TextUp(Menu_TheMission.myScript.Text_Gold, CashPrice[i]);
                    Text_Up2.myScript.TextUp(Menu_TheMission.myScript.Text_Money, Cash_Cont[i], "+");
                    PlayerPrefs.SetInt(MyGameEnums.Total_Gold, PlayerPrefs.GetInt(MyGameEnums.Total_Gold) - CashPrice[pack]);
                    PlayerPrefs.SetInt(MyGameEnums.Total_Cash, PlayerPrefs.GetInt(MyGameEnums.Total_Cash) + Cash_Cont[pack]);
                }
                else if (pack == i) {
                    Text_Up.myScript.TextUp(Menu_TheMission.myScript.Text_Gold, CashPrice[i]);
                    Text_Up2.myScript.TextUp(Menu_TheMission.myScript.Text_Money, Cash_Cont[i], "+");
                    PlayerPrefs.SetInt(MyGameEnums.Total_Gold, PlayerPrefs.GetInt(MyGameEnums.Total_Gold) - CashPrice[pack]);
                    PlayerPrefs.SetInt(MyGameEnums.Total_Cash, PlayerPrefs.GetInt(MyGameEnums.Total_Cash) + Cash_Cont[pack]);
                }
                else if (pack == i) {
                    Text_Up.myScript.TextUp(Menu_TheMission.myScript.Text_Gold, CashPrice[i]);
                    Text_Up2.myScript.TextUp(Menu_TheMission.myScript.Text_Money, Cash_Cont[i], "+");
                    PlayerPrefs.SetInt(MyGameEnums.Total_Gold, PlayerPrefs.GetInt(MyGameEnums.Total_Gold) - CashPrice[pack]);
                    PlayerPrefs.SetInt(MyGameEnums.Total_Cash, PlayerPrefs.GetInt(MyGameEnums.Total_Cash) + Cash_Cont[pack]);
                }
                // Reloads Menu_TheMission's values from PlayerPrefs so its labels show the new
                // balances.
                Menu_TheMission.myScript.Get_Prefs();
            }
            else {
                if (pack == i) {
                    Text_Up.myScript.TextUp(Menu_TheMission.myScript.Text_Gold, CashPrice[i]);
                    Text_Up2.myScript.TextUp(Menu_TheMission.myScript.Text_Money, Cash_Cont[i], "+");
                    PlayerPrefs.SetInt(MyGameEnums.Total_Gold, PlayerPrefs.GetInt(MyGameEnums.Total_Gold) - CashPrice[pack]);
                    PlayerPrefs.SetInt(MyGameEnums.Total_Cash, PlayerPrefs.GetInt(MyGameEnums.Total_Cash) + Cash_Cont[pack]);
                }
                else if (pack == i) {
                    Text_Up.myScript.TextUp(Menu_TheMission.myScript.Text_Gold, CashPrice[i]);
                    Text_Up2.myScript.TextUp(Menu_TheMission.myScript.Text_Money, Cash_Cont[i], "+");
                    PlayerPrefs.SetInt(MyGameEnums.Total_Gold, PlayerPrefs.GetInt(MyGameEnums.Total_Gold) - CashPrice[pack]);
                    PlayerPrefs.SetInt(MyGameEnums.Total_Cash, PlayerPrefs.GetInt(MyGameEnums.Total_Cash) + Cash_Cont[pack]);
                }
                else if (pack == i) {
                    Text_Up.myScript.TextUp(Menu_TheMission.myScript.Text_Gold, CashPrice[i]);
                    Text_Up2.myScript.TextUp(Menu_TheMission.myScript.Text_Money, Cash_Cont[i], "+");
                    PlayerPrefs.SetInt(MyGameEnums.Total_Gold, PlayerPrefs.GetInt(MyGameEnums.Total_Gold) - CashPrice[pack]);
                    PlayerPrefs.SetInt(MyGameEnums.Total_Cash, PlayerPrefs.GetInt(MyGameEnums.Total_Cash) + Cash_Cont[pack]);
                }
                Menu_TheMission.myScript.Get_Prefs();
            }
        }
    }
}
