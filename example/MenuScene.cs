/*
 * Builds the menu scene as a flat list of GameObjects in creation order, adds the store scripts
 * and fills their inspector fields, then lets a host drive it. Press, Release and Tap put the
 * mouse at a button's centre and run one frame each. Wait runs whole frames, and SelectArmour
 * calls the armour script without running a frame. The constructor clears the Engine first; each
 * AddComponent on an active object runs Awake at once, and Start waits for the first Frame. Find
 * and Screen see only objects made through Add.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// The menu scene as Unity loads it: each object and component, with the inspector fields the
/// scripts read, and the player's actions on it (tap, wait, the armour selector, the screen).
/// </summary>
public class MenuScene {
    /// <summary>
    /// A sixteenth of a second is exact in binary, so game time after n frames is exactly n/16
    /// seconds; Wait(5) runs 80 frames and lands on 5.0.
    /// </summary>
    public const float FrameLength = 1f / 16;
    private readonly List<GameObject> objects = new List<GameObject>();

    public MenuScene() {
        // Without this, the behaviours and pending Invokes of an earlier MenuScene would keep
        // running in every Frame alongside this one.
        Engine.Clear();
        GameObject menu = Add("Menu");
        Menu_TheMission mission = menu.AddComponent<Menu_TheMission>();
        mission.Text_Money = Text("Text_Money");
        mission.Text_Gold = Text("Text_Gold");
        mission.Text_Bullets = Text("Text_Bullets");
        mission.Text_HealthPacks = Text("Text_HealthPacks");
        Text("Text_Up").gameObject.AddComponent<Text_Up>();
        Text("Text_Up2").gameObject.AddComponent<Text_Up2>();
        // Fields are set after AddComponent returns, so a component's Awake sees them unset; only
        // Start and later calls see them.
        menu.AddComponent<RewardNewBie>().Store_Popup = Add("Store_Popup");
        menu.AddComponent<InAppPurchaseManager>();
        DisableMenuChar menuChar = menu.AddComponent<DisableMenuChar>();
        menuChar.dailyBonus = Add("DailyBonus");
        menuChar.menuChar = Add("MenuChar");
        // Find only sees objects already added, so Store_Popup and DailyBonus must be created
        // above this line or the array would hold nulls.
        menu.AddComponent<DisableOtherObjects>().disableObj = new GameObject[] { Find("Store_Popup"), Find("DailyBonus") };

        Upgrade_Armour armour = Add("Armour").AddComponent<Upgrade_Armour>();
        armour.Btn_Buy_Armour = Button("Btn_Buy_Armour", null);
        armour.Btn_Fix_Armour = Button("Btn_Fix_Armour", null);
        armour.Text_ArmourPrice = Text("Text_ArmourPrice");
        armour.Tex_Buy_Armour = new Texture { name = "Tex_Buy_Armour" };
        armour.Tex_Equip_Armour = new Texture { name = "Tex_Equip_Armour" };
        armour.Tex_Equiped_Armour = new Texture { name = "Tex_Equiped_Armour" };

        Upgrade_Logistics logistics = Add("Logistics").AddComponent<Upgrade_Logistics>();
        // Each button is parented to the holder, so hiding the holder hides all six through
        // activeInHierarchy.
        logistics.Btn_Buy_Obj = Buttons("Logistics_Buttons", "Logistics0", "Logistics1", "Logistics2", "Logistics3", "Logistics4", "Logistics5");
        logistics.Panel_Obj = Add("Logistics_Panel");
        logistics.Is_Btns = new bool[6];
        logistics.Text_BulletCount = Text("Text_BulletCount");
        logistics.Text_HealthPackCount = Text("Text_HealthPackCount");

        Upgrade_Cash cash = Add("Cash").AddComponent<Upgrade_Cash>();
        cash.Btn_Buy_Obj = Buttons("Cash_Buttons", "Btn1", "Btn2", "Btn3", "Btn4", "Btn5", "Btn6");
        cash.Panel_Obj = Add("Cash_Panel");
        cash.Is_Btns = new bool[6];
        // The buttons sit under Cash_Buttons but are also in the flat list, which is how Find
        // reaches them; Find returns the first match, so names must be unique.
        cash.Btn1 = Find("Btn1").GetComponent<GUITexture>();
        cash.Btn2 = Find("Btn2").GetComponent<GUITexture>();
        cash.Btn3 = Find("Btn3").GetComponent<GUITexture>();
        cash.Btn4 = Find("Btn4").GetComponent<GUITexture>();
        cash.Btn5 = Find("Btn5").GetComponent<GUITexture>();
        cash.Btn6 = Find("Btn6").GetComponent<GUITexture>();

        Upgrade_Bullions unlocks = Add("Unlocks").AddComponent<Upgrade_Bullions>();
        unlocks.Btn_Buy_Obj = Buttons("Unlocks_Buttons", "Noads", "Weapons", "Levels");
        unlocks.Panel_Obj = Add("Unlocks_Panel");
        unlocks.BuyPrices = new GUIText[0];
        unlocks.Noads = Find("Noads").GetComponent<GUITexture>();
        unlocks.Weapons = Find("Weapons").GetComponent<GUITexture>();
        unlocks.Levels = Find("Levels").GetComponent<GUITexture>();
    }

    private GameObject Add(string name) {
        GameObject created = new GameObject(name);
        objects.Add(created);
        return created;
    }

    private GUIText Text(string name) {
        return Add(name).AddComponent<GUIText>();
    }

    /// <summary>A button of its own rectangle: 100 by 50, in rows of six.</summary>
    private GUITexture Button(string name, GameObject parent) {
        // Counts GUITextures made earlier, so buttons are laid out in creation order:
        // Btn_Buy_Armour is 0 at (10, 10), Btn_Fix_Armour is 1 at (120, 10), and Logistics4 is 6
        // and wraps to (10, 70).
        int index = objects.Count(o => o.GetComponent<GUITexture>() != null);
        GUITexture button = Add(name).AddComponent<GUITexture>();
        button.pixelInset = new Rect(10 + index % 6 * 110, 10 + index / 6 * 60, 100, 50);
        button.transform.parent = parent?.transform;
        return button;
    }

    private GameObject Buttons(string name, params string[] buttons) {
        GameObject holder = Add(name);
        foreach (string button in buttons) {
            Button(button, holder);
        }
        return holder;
    }

    /// <summary>The object of that name, or null.</summary>
    public GameObject Find(string name) {
        return objects.FirstOrDefault(o => o.name == name);
    }

    public void Frame() {
        Engine.Frame(FrameLength);
    }

    public void Wait(float seconds) {
        // The count is seconds times 16, rounded to even at halves: Wait(4.5) gives 72 frames,
        // Wait(0.03125) gives 0, and a negative time runs none.
        for (int i = 0; i < System.Math.Round(seconds / FrameLength); i++) {
            Frame();
        }
    }

    /// <summary>A frame with the mouse button down at the centre of the button, or false if there is none.</summary>
    public bool Press(string name) {
        return Click(name, true);
    }

    public bool Release(string name) {
        return Click(name, false);
    }

    public bool Tap(string name) {
        // Two frames, down then up at the same point; the release runs only if the press found the
        // button, so a missing name runs no frame at all.
        return Press(name) && Release(name);
    }

    private bool Click(string name, bool down) {
        GUITexture button = Find(name)?.GetComponent<GUITexture>();
        if (button == null) {
            return false;
        }
        Rect rect = button.GetScreenRect();
        // Aims at the rectangle's centre, (60, 35) for Btn_Buy_Armour; Engine.Frame clears both
        // flags after the frame, so each lasts exactly one frame.
        Input.mousePosition = new Vector3(rect.x + rect.width / 2, rect.y + rect.height / 2, 0);
        Input.mouseDown = down;
        Input.mouseUp = !down;
        Frame();
        return true;
    }

    /// <summary>What the armour selector does.</summary>
    public void SelectArmour(int tier) {
        Upgrade_Armour armour = Find("Armour").GetComponent<Upgrade_Armour>();
        armour.Armour_Count = tier;
        armour.Check_ArmourPrice();
    }

    /// <summary>A line an object, in the order the scene made them.</summary>
    public IEnumerable<string> Screen() {
        // Lazy: each object's state is read as the caller enumerates, not when Screen is called.
        foreach (GameObject shown in objects) {
            string line = shown.name;
            GUIText text = shown.GetComponent<GUIText>();
            GUITexture texture = shown.GetComponent<GUITexture>();
            if (text != null) {
                line += ": " + text.text;
            } else if (texture != null) {
                line += ": " + (texture.texture == null ? "-" : texture.texture.name) + " " + texture.color.a.ToString(CultureInfo.InvariantCulture);
            }
            yield return shown.activeInHierarchy ? line : line + " (hidden)";
        }
    }
}
