using UnityEngine;

/// <summary>
/// On each hotbar item. Its UI button calls Sec, which makes this item the held one that Builder
/// places, eats and wears tools through.
/// </summary>
public class UseButtonBridge : MonoBehaviour {

	public static GameObject _obj;

	public void Sec(){
		_obj = gameObject;
	}
}
