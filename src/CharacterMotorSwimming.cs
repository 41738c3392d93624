using UnityEngine;

/// <summary>
/// Water checks of the player and the animals: a Water block at the body, or at head height
/// (drowning).
/// </summary>
public class CharacterMotorSwimming : MonoBehaviour {

	public float basYuksekligi = 1f;

	public bool IsInWater(){
		return Su(transform.position);
	}

	public bool IsBogulma(){
		return Su(transform.position + Vector3.up * basYuksekligi);
	}

	private bool Su(Vector3 p){
		Block block = Map.instance.GetBlock(new Vector3i((int)Mathf.Floor(p.x), (int)Mathf.Floor(p.y), (int)Mathf.Floor(p.z))).block;
		return block != null && block.name == "Water";
	}
}
