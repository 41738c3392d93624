/*
 * Sets isJump while the vertical axis is pushed forward and the voxel map has a hit within 0.4
 * units straight ahead of this object, and clears it otherwise. The first instance to wake stores
 * itself in the static instance for other code to read. Update also casts left, back and right,
 * each reaching 5 units and drawing debug rays, but only Front changes state.
 */
using UnityEngine;
using ControlFreak2;


public class AutoJumpSystem : MonoBehaviour {

	public bool isJump = false;
	public static AutoJumpSystem instance = null;
	public GameObject playerObject;
	
	public void Awake() {
		if (instance == null) {
			instance = this;
			
		}
	}
	public void Start() {

		playerObject = GameObject.FindGameObjectWithTag("Player");
	}
	public void Front() {
		
		Ray ray1 = new Ray(transform.position, transform.forward);
		var _direction = ray1.direction;		
		Debug.DrawRay(transform.position, _direction, Color.green);
		
		// Passed by ref, so it is reset to 0.4 before every cast.
		float distanceToCheck = 0.4f;
		if(MapRayIntersection.Raycast(Map.instance, ray1, ref distanceToCheck)) {
			// Without a player reference a hit only looks the player up again, so isJump keeps its
			// previous value for that frame.
			if(playerObject != null)
				isJump = true;
			else
				playerObject = GameObject.FindGameObjectWithTag("Player");
		}else {
			isJump = false;
		}
	}
	public void Back() {
		
		Ray ray1 = new Ray(transform.position, Vector3.back);
		var _direction = ray1.direction;		
		Debug.DrawRay(transform.position, _direction, Color.red);
		RaycastHit hit ;
		if (Physics.Raycast (ray1, out hit )) 
		{
		}
		float distanceToCheck = 5f;
		if(MapRayIntersection.Raycast(Map.instance, ray1, ref distanceToCheck)) {
		}
	}
	
	public void Left() {

		
		Ray ray1 = new Ray(transform.position, Vector3.left);
		var _direction = ray1.direction;		
		Debug.DrawRay(transform.position, _direction, Color.black);
		float distanceToCheck = 5f;
		if(MapRayIntersection.Raycast(Map.instance, ray1, ref distanceToCheck)) {
		}
	}
	public void Right() {
		
		Ray ray1 = new Ray(transform.position, Vector3.right);
		var _direction = ray1.direction;		
		Debug.DrawRay(transform.position, _direction, Color.blue);
		float distanceToCheck = 5f;
		if(MapRayIntersection.Raycast(Map.instance, ray1, ref distanceToCheck)) {
		}
	}
	

	void Update () {
		if(CF2Input.GetAxisRaw("Vertical") > 0) {
				Left();
				Back();
				Right();
				Front();
			}else {
				isJump = false;
				
			}
	}
}
