using UnityEngine;

/// <summary>
/// The player's guns.
/// </summary>
public class GunHanddle : MonoBehaviour {
	public GameObject[] guns;

	public void HideAllGuns () {
		foreach (GameObject gun in guns) {
			gun.SetActive (false);
		}
	}
}
