using UnityEngine;

public class balangicPos : MonoBehaviour {

	/// <summary>
	/// The level map the world was made from.
	/// </summary>
	public static string _map;
}
