using UnityEngine;

/// <summary>
/// Game-wide flags shared by the scenes' scripts.
/// </summary>
public class Global : MonoBehaviour {
	public static bool isSucess = false;
	public static bool isPause = false;
	public static bool attack = false;
	public static bool gun1 = false;
	public static bool gun2 = false;
	public static bool gun3 = false;
	public static bool gun4 = false;
}
