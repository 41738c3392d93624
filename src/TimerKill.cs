/*
 * Destroys its own GameObject Zeit seconds after Start, defaulting to three.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public partial class TimerKill : MonoBehaviour {
	public TimerKill() {
		Zeit = 3;
	}
	/// <summary>
	/// Unity runs this IEnumerator Start as a coroutine.
	/// </summary>
	public virtual IEnumerator Start() {
		yield return new WaitForSeconds(Zeit);
		GameObject.Destroy(gameObject);
	}
	public virtual void Main() {
	}
}
