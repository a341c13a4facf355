using UnityEngine;

/// <summary>
/// Is_InRewardPage is true while the reward page is open; the stores ignore taps then. Store_Popup
/// is the "not enough money, go to the store" pop-up.
/// </summary>
public class RewardNewBie : MonoBehaviour {
    public static RewardNewBie myScript;
    public static bool Is_InRewardPage;
    public GameObject Store_Popup;

    private void Awake() {
        myScript = this;
    }

    public void GoToStore_Popup_In() {
        Store_Popup.SetActive(true);
    }
}
