using UnityEngine;

public class silahlar : MonoBehaviour {

	/// <summary>
	/// Power of the held weapon; the bare hand is 1. Mining time and hits scale by it.
	/// </summary>
	public static float _silahPower = 1f;

	/// <summary>
	/// This weapon's power; it is the held one while this weapon is shown.
	/// </summary>
	public float _power = 1f;

	void Update () {
		_silahPower = _power;
	}
}
