using UnityEngine;

/// <summary>
/// An enemy's patrol, switched off when it attacks.
/// </summary>
public class PatrolBehavior : MonoBehaviour {
}
