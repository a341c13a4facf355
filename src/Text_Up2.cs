using UnityEngine;

/// <summary>
/// Pop-up of what was gained: the GUIText on this object shows the prefix and the amount at the
/// target's position.
/// </summary>
public class Text_Up2 : MonoBehaviour {
    public static Text_Up2 myScript;

    private void Awake() {
        myScript = this;
    }

    public void TextUp(GUIText target, int amount, string prefix) {
        transform.position = target.transform.position;
        GetComponent<GUIText>().text = prefix + amount;
    }
}
