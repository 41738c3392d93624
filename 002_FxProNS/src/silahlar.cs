using UnityEngine;

public class silahlar : MonoBehaviour {

	/// <summary>
	/// Power of the held weapon; the bare hand is 1. Mining time and hits scale by it.
	/// </summary>
	public static float _silahPower = 1f;
}
