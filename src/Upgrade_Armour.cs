/*
 * Runs an armour shop for six armour slots, keeping its state in PlayerPrefs as an unlock string,
 * a strength float per slot and one selected index. Awake seeds first-run defaults and the price
 * tables, then caches the unlock flags. The public Check_ArmourPrice paints the buy/equip and fix
 * buttons for Armour_Count from that cache and the saved strength. A tap works only if it is
 * pressed and released on the same button; the release acts according to the button's current
 * texture or alpha. Buys and fixes charge Total_Cash and make Menu_TheMission reload its values.
 */
using UnityEngine;

public class Upgrade_Armour : MonoBehaviour {
    /// <summary>
    /// Set to the instance that last ran Awake, so other scripts can reach it without a reference.
    /// </summary>
    public static Upgrade_Armour myScript;
    public GUITexture Btn_Fix_Armour;
    public GUITexture Btn_Buy_Armour;
    /// <summary>
    /// The buy button shows one of these three textures, and ButtonEventUp reads which one is
    /// current to choose between buying, equipping and doing nothing.
    /// </summary>
    public Texture Tex_Buy_Armour;
    public Texture Tex_Equip_Armour;
    public Texture Tex_Equiped_Armour;
    /// <summary>
    /// Is_Btn_Buy_Armour and Is_Btn_Fix_Armour are set when a press starts inside their button and
    /// cleared on every release, so an action needs press and release on the same button.
    /// </summary>
    private bool Is_Btn_Buy_Armour;
    private bool Is_Btn_Equip_Armour;
    private bool Is_Btn_Equiped_Armour;
    private bool Is_Btn_Fix_Armour;
    public GUIText Text_ArmourPrice;
    /// <summary>
    /// Index of the armour on show. It picks the entry in every per-armour key, price and cache
    /// array here, and Check_ArmourPrice indexes Price_Armour with it directly, so it must stay in
    /// 0 to 5.
    /// </summary>
    public int Armour_Count;
    /// <summary>
    /// Cached copies of the six saved unlock strings, "true" or "false", refreshed after Awake and
    /// after each buy or fix.
    /// </summary>
    private string[] Count_Ul_Armour = new string[6];
    public int[] Price_Armour;
    public int[] Price_ArmourFix;

    private void Awake() {
        myScript = this;
        // Armour 0 starts unlocked and the rest start locked; the HasKey guards keep saved
        // progress from being overwritten on later runs.
        if (!PlayerPrefs.HasKey(MyGameEnums.Ul_Armour_Count[0])) {
            PlayerPrefs.SetString(MyGameEnums.Ul_Armour_Count[0], "true");
        }
        if (!PlayerPrefs.HasKey(MyGameEnums.Armour_Strength[0])) {
            PlayerPrefs.SetFloat(MyGameEnums.Armour_Strength[0], 100f);
        }
        if (!PlayerPrefs.HasKey(MyGameEnums.Selected_Armour)) {
            PlayerPrefs.SetInt(MyGameEnums.Selected_Armour, 0);
        }

        for (int i = 1; i < 6; i++) {
            if (!PlayerPrefs.HasKey(MyGameEnums.Ul_Armour_Count[i])) {
                PlayerPrefs.SetString(MyGameEnums.Ul_Armour_Count[i], "false");
            }
            if (!PlayerPrefs.HasKey(MyGameEnums.Armour_Strength[i])) {
                PlayerPrefs.SetFloat(MyGameEnums.Armour_Strength[i], 100f);
            }
        }
        // Both tables replace any inspector values. A repair costs half the purchase price for
        // every slot except index 4, which costs 3250 against 7500.
        Price_Armour = new int[] {
            500,
            1500,
            2500,
            5000,
            7500,
            10000
        };
        Price_ArmourFix = new int[] {
            250,
            750,
            1250,
            2500,
            3250,
            5000
        };
        // Must run after the seeding above so that, on a first run, the cache picks up the
        // defaults.
        Get_ArmourCount();
    }

    private void Update() {
        if (Input.GetMouseButtonDown(0)) {
            ButtonEventDown(Input.mousePosition);
        }

        if (Input.GetMouseButtonUp(0)) {
            ButtonEventUp(Input.mousePosition);
        }

        if (Input.GetKeyDown(KeyCode.Escape)) {
        }
    }

    /// <summary>
    /// Only arms flags; nothing is bought or fixed until the release.
    /// </summary>
    private void ButtonEventDown(Vector3 Pos) {
        if (Btn_Buy_Armour.GetScreenRect().Contains(Pos)) {
            Is_Btn_Buy_Armour = true;
        }
        if (Btn_Fix_Armour.GetScreenRect().Contains(Pos)) {
            Is_Btn_Fix_Armour = true;
        }
    }

    private void ButtonEventUp(Vector3 Pos) {
        // Tex_Buy_Armour routes to buying and Tex_Equip_Armour to equipping. Tex_Equiped_Armour
        // matches neither branch, so tapping the equipped armour does nothing.
        if (Btn_Buy_Armour.GetScreenRect().Contains(Pos) && Is_Btn_Buy_Armour == true && Btn_Buy_Armour.texture == Tex_Buy_Armour) {
            Check_ArmourTo_Buy();
        } else if (Btn_Buy_Armour.GetScreenRect().Contains(Pos) && Is_Btn_Buy_Armour == true && Btn_Buy_Armour.texture == Tex_Equip_Armour) {
            // Saved before Check_ArmourTo_Equip because that method compares Armour_Count with the
            // saved value; saving first makes the match true and swaps in the equipped texture.
            PlayerPrefs.SetInt(MyGameEnums.Selected_Armour, Armour_Count);

            Check_ArmourTo_Equip();
            print("This is Equip");
        }
        Is_Btn_Buy_Armour = false;

        if (Btn_Fix_Armour.GetScreenRect().Contains(Pos) && Is_Btn_Fix_Armour == true) {
            // Alpha 0.5 marks the fix button usable and 0.2 marks it dimmed; the other methods
            // here set one of these two values.
            if (Btn_Fix_Armour.GetComponent<GUITexture>().color.a >= 0.5f) {
                Check_ArmourToBuy_Fix();
            }
        }
        Is_Btn_Fix_Armour = false;
    }
    private void MobileBackEvent() {
    }

    private void Get_ArmourCount() {
        for (int i = 0; i < 6; i++) {
            Count_Ul_Armour[i] = PlayerPrefs.GetString(MyGameEnums.Ul_Armour_Count[i]);
        }
    }

    /// <summary>
    /// The loop runs its body once, when i equals Armour_Count, and does nothing for values outside
    /// 0 to 5. Example: Armour_Count 2 with 3000 cash pays 1250, leaves 1750 and restores strength
    /// to 100.
    /// </summary>
    private void Check_ArmourToBuy_Fix() {
        for (int i = 0; i <= 5; i++) {
            if (i == Armour_Count) {
                if (Price_ArmourFix[Armour_Count] <= PlayerPrefs.GetInt(MyGameEnums.Total_Cash)) {
                    print("Having Sufficient Money");
                    PlayerPrefs.SetInt(MyGameEnums.Total_Cash, PlayerPrefs.GetInt(MyGameEnums.Total_Cash) - Price_ArmourFix[Armour_Count]);
                    PlayerPrefs.SetFloat(MyGameEnums.Armour_Strength[Armour_Count], 100);

                    print("Total Money At Present : " + PlayerPrefs.GetInt(MyGameEnums.Total_Cash));
                    Text_Up.myScript.TextUp(Menu_TheMission.myScript.Text_Money, Price_ArmourFix[Armour_Count]);
                    Menu_TheMission.myScript.Get_Prefs();

                    // Dimming makes the alpha check in ButtonEventUp ignore further taps until the
                    // buttons are repainted.
                    Btn_Fix_Armour.GetComponent<GUITexture>().color = new Color(.5f, .5f, .5f, .2f);
                    Get_ArmourCount();

                } else {
                    print("Less Money");
                    RewardNewBie.myScript.GoToStore_Popup_In();
                }
            }
        }
    }
    /// <summary>
    /// Same single-pass loop as the fix. Example: Armour_Count 3 with 6000 cash pays 5000, leaves
    /// 1000 and saves the unlock flag as "true".
    /// </summary>
    private void Check_ArmourTo_Buy() {
        for (int i = 0; i <= 5; i++) {
            if (i == Armour_Count) {
                if (Price_Armour[Armour_Count] <= PlayerPrefs.GetInt(MyGameEnums.Total_Cash)) {
                    print("Having Sufficient Money");
                    PlayerPrefs.SetInt(MyGameEnums.Total_Cash, PlayerPrefs.GetInt(MyGameEnums.Total_Cash) - Price_Armour[Armour_Count]);
                    PlayerPrefs.SetString(MyGameEnums.Ul_Armour_Count[Armour_Count], "true");

                    print("Total Money At Present : " + PlayerPrefs.GetInt(MyGameEnums.Total_Cash));
                    Text_Up.myScript.TextUp(Menu_TheMission.myScript.Text_Money, Price_Armour[Armour_Count]);
                    Menu_TheMission.myScript.Get_Prefs();

                    // The equip texture sends the next release on this button to the equip branch,
                    // and Get_ArmourCount refreshes the cache so Check_ArmourPrice sees the
                    // unlock.
                    Btn_Buy_Armour.GetComponent<GUITexture>().texture = Tex_Equip_Armour;
                    Get_ArmourCount();

                } else {
                    print("Less Money");
                    RewardNewBie.myScript.GoToStore_Popup_In();
                }
            }
        }
    }
    /// <summary>
    /// Strength below 1 makes the fix button usable at alpha 0.5; any other strength leaves it
    /// dimmed at 0.2. Both branches show the repair price.
    /// </summary>
    private void Check_ArmourTo_Fix() {
        for (int i = 0; i <= 5; i++) {
            if (i == Armour_Count) {
                if (PlayerPrefs.GetFloat(MyGameEnums.Armour_Strength[Armour_Count]) < 1f) {
                    Btn_Fix_Armour.GetComponent<GUITexture>().color = new Color(.5f, .5f, .5f, .5f);
                    Text_ArmourPrice.text = Price_ArmourFix[Armour_Count].ToString();
                } else {
                    Btn_Fix_Armour.GetComponent<GUITexture>().color = new Color(.5f, .5f, .5f, .2f);
                    Text_ArmourPrice.text = Price_ArmourFix[Armour_Count].ToString();
                }
            }
        }
    }
    /// <summary>
    /// Shows Tex_Equiped_Armour when this armour is the saved selection, and Tex_Equip_Armour
    /// otherwise. Check_ArmourPrice calls this after Check_ArmourTo_Fix, so the equipped armour's
    /// fix button ends at alpha 0.5 whatever its strength.
    /// </summary>
    private void Check_ArmourTo_Equip() {
        if (Armour_Count == PlayerPrefs.GetInt(MyGameEnums.Selected_Armour)) {
            Btn_Buy_Armour.texture = Tex_Equiped_Armour;
            print("This is for Tex_Equiped_Armour");
            Btn_Fix_Armour.GetComponent<GUITexture>().color = new Color(.5f, .5f, .5f, .5f);

        } else {
            Btn_Buy_Armour.GetComponent<GUITexture>().texture = Tex_Equip_Armour;
        }
    }

    /// <summary>
    /// An unlocked armour goes through the fix and equip checks. A locked one gets the buy texture
    /// and a dimmed fix button. All six branches do this same work, each for its own index.
    /// </summary>
    public void Check_ArmourPrice() {
        if (Armour_Count == 0) {
            if (Count_Ul_Armour[Armour_Count] == "true") {
                Check_ArmourTo_Fix();
                Check_ArmourTo_Equip();
            } else {
                Btn_Fix_Armour.GetComponent<GUITexture>().color = new Color(.5f, .5f, .5f, .2f);
                Btn_Buy_Armour.GetComponent<GUITexture>().texture = Tex_Buy_Armour;
            }
        } else if (Armour_Count == 1) {
            if (Count_Ul_Armour[Armour_Count] == "true") {
                Check_ArmourTo_Fix();
                Check_ArmourTo_Equip();
            } else {
                Btn_Fix_Armour.GetComponent<GUITexture>().color = new Color(.5f, .5f, .5f, .2f);
                Btn_Buy_Armour.GetComponent<GUITexture>().texture = Tex_Buy_Armour;
            }
        } else if (Armour_Count == 2) {
            if (Count_Ul_Armour[Armour_Count] == "true") {
                Check_ArmourTo_Fix();
                Check_ArmourTo_Equip();
            } else {
                Btn_Fix_Armour.GetComponent<GUITexture>().color = new Color(.5f, .5f, .5f, .2f);
                Btn_Buy_Armour.GetComponent<GUITexture>().texture = Tex_Buy_Armour;
            }
        } else if (Armour_Count == 3) {
            if (Count_Ul_Armour[Armour_Count] == "true") {
                Check_ArmourTo_Fix();
                Check_ArmourTo_Equip();
            } else {
                Btn_Fix_Armour.GetComponent<GUITexture>().color = new Color(.5f, .5f, .5f, .2f);
                Btn_Buy_Armour.GetComponent<GUITexture>().texture = Tex_Buy_Armour;
            }
        } else if (Armour_Count == 4) {
            if (Count_Ul_Armour[Armour_Count] == "true") {
                Check_ArmourTo_Fix();
                Check_ArmourTo_Equip();
            } else {
                Btn_Fix_Armour.GetComponent<GUITexture>().color = new Color(.5f, .5f, .5f, .2f);
                Btn_Buy_Armour.GetComponent<GUITexture>().texture = Tex_Buy_Armour;
            }
        } else if (Armour_Count == 5) {
            if (Count_Ul_Armour[Armour_Count] == "true") {
                Check_ArmourTo_Fix();
                Check_ArmourTo_Equip();
            } else {
                Btn_Fix_Armour.GetComponent<GUITexture>().color = new Color(.5f, .5f, .5f, .2f);
                Btn_Buy_Armour.GetComponent<GUITexture>().texture = Tex_Buy_Armour;
            }
        }

        // This runs after the checks, so the label ends on the purchase price and the repair price
        // that Check_ArmourTo_Fix wrote is replaced.
        Text_ArmourPrice.text = Price_Armour[Armour_Count].ToString();
    }

}
