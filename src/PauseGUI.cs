using UnityEngine;

public class PauseGUI : MonoBehaviour {

	/// <summary>
	/// The world being played; its save files are named after it.
	/// </summary>
	public static string worldName;
}
