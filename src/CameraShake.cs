using UnityEngine;

/// <summary>
/// On the camera. A TNT blast sets the statics: while started, the camera shakes for seconds and
/// then goes back; with _canDus the Player is hurt once, less the farther the blast (_mesafe).
/// </summary>
public class CameraShake : MonoBehaviour {

	public static float _mesafe;
	public static bool started;
	public static float seconds;
	public static bool _canDus;

	public float guc = 0.2f;
	private Vector3 _yer;
	private bool _titriyor;

	void Update () {
		if (!started) {
			return;
		}
		if (!_titriyor) {
			_yer = transform.localPosition;
			_titriyor = true;
		}
		if (_canDus) {
			_canDus = false;
			GameObject player = GameObject.FindGameObjectWithTag("Player");
			if (player) {
				player.SendMessage("CanDus", 100f / (1f + _mesafe), SendMessageOptions.DontRequireReceiver);
			}
		}
		seconds -= Time.deltaTime;
		if (seconds > 0) {
			transform.localPosition = _yer + new Vector3(Random.Range(-guc, guc), Random.Range(-guc, guc), 0f);
		} else {
			transform.localPosition = _yer;
			started = false;
			_titriyor = false;
		}
	}
}
