using UnityEngine;

/// <summary>
/// Health of an enemy; it starts alive.
/// </summary>
public class Status : MonoBehaviour {
	public float hp = 100;
}
