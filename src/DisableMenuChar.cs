using UnityEngine;

/// <summary>
/// Disables the menu char.
/// </summary>
public class DisableMenuChar : MonoBehaviour {
	public GameObject dailyBonus;//assign GameObject exlamationmark
	public GameObject menuChar;//assign GameObject char


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// An indicator under an inactive parent counts as hidden, so the character shows.
		if (dailyBonus.activeInHierarchy == true) {
			// The guard keeps the log from repeating every frame.
			if (menuChar.activeInHierarchy == true) {
				menuChar.SetActive(false);
				print ("chardis");
			}
		} else {
			if (menuChar.activeInHierarchy == false) {
				menuChar.SetActive(true);
				print ("charENa");
			}
		}
	}
}
