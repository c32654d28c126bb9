using UnityEngine;

/// <summary>
/// The player's health; the player starts alive.
/// </summary>
public class HealthBar : MonoBehaviour {
	public static float curHealth = 100;
}
