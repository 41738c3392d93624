using UnityEngine;

/// <summary>
/// Marks the object tagged "Items" that NewDetector looks up.
/// </summary>
public class Items : MonoBehaviour {
}
