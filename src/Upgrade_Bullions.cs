/*
 * Starts in-app purchases from three shop buttons through GoogleIAB.purchaseProduct: the no-ads,
 * weapons and levels buttons buy InAppPurchaseManager.allSkus entries 0, 5 and 6. All taps are
 * ignored while RewardNewBie reports the reward page as open.
 */
using System.Collections.Generic;
using UnityEngine;

public class Upgrade_Bullions : MonoBehaviour {
    public GameObject Btn_Buy_Obj;
    public GameObject Panel_Obj;
    private List<Component> Btn_Buys;
    private List<Component> Panels;
    public bool[] Is_Btns;
    public string[] ItemString;
    public GUIText[] BuyPrices;
    public GUITexture Noads;
    public GUITexture Weapons;
    public GUITexture Levels;

    private void Start() {
        // Textures are gathered from the children of the two parent objects in hierarchy order.
        Panels = new List<Component>(Panel_Obj.GetComponentsInChildren(typeof(GUITexture)));
        Btn_Buys = new List<Component>(Btn_Buy_Obj.GetComponentsInChildren(typeof(GUITexture)));

        for (int i = 0; i < BuyPrices.Length; ++i) {
        }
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

    /// <summary>
    /// The purchase starts on the press itself; the release handler does nothing.
    /// </summary>
    private void ButtonEventDown(Vector3 Pos) {
        if (Noads.GetScreenRect().Contains(Pos)) {
            print("noads");
            GoogleIAB.purchaseProduct(InAppPurchaseManager.allSkus[0]);
        }

        if (Weapons.GetScreenRect().Contains(Pos)) {
            print("Weapons");
            GoogleIAB.purchaseProduct(InAppPurchaseManager.allSkus[5]);
        }
        if (Levels.GetScreenRect().Contains(Pos)) {
            print("Levels");
            GoogleIAB.purchaseProduct(InAppPurchaseManager.allSkus[6]);
        }
    }

    private void ButtonEventUp(Vector3 Pos) {

    }
}
