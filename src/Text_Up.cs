using UnityEngine;

/// <summary>
/// Pop-up of what was spent: the GUIText on this object shows "-" and the amount at the target's
/// position.
/// </summary>
public class Text_Up : MonoBehaviour {
    public static Text_Up myScript;

    private void Awake() {
        myScript = this;
    }

    public void TextUp(GUIText target, int amount) {
        transform.position = target.transform.position;
        GetComponent<GUIText>().text = "-" + amount;
    }
}
