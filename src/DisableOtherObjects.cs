using UnityEngine;

/// <summary>
/// Disable all objects in array.
/// </summary>
public class DisableOtherObjects : MonoBehaviour {
	public GameObject[] disableObj;



	// Use this for initialization
	void Start () {

		// Initially disable all objects in the array disableObj
		for (int i = 0; i < disableObj.Length; i++)
		{
			// Runs only once at start; a null entry throws and leaves later entries active.
			disableObj[i].SetActive(false);
		}

	}

	// Update is called once per frame
	void Update () {

	}
}
