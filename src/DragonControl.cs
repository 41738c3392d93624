/*
 * Flies a dragon between the child transforms of the object tagged dragon and, every 30 seconds of
 * flight, switches to chasing the player. GetComponentsInChildren returns the parent's own
 * transform at index 0, so waypoint indices run from 1. Both modes turn toward the target by slerp
 * and move half a unit forward each frame.
 */
using UnityEngine;

public class DragonControl : MonoBehaviour {
	private Transform[] wayPoints;
	private Transform _player;
	public Animator _anim;
	int sira = 1;
	private bool _attack = false;
	private const float _t = 30f;
	private float _attackTime = _t;

	//// Use this for initialization
	void Start () {
		GameObject _dT = GameObject.FindGameObjectWithTag("dragon");
		wayPoints = _dT.GetComponentsInChildren<Transform>();
		_player = GameObject.FindGameObjectWithTag("Player").transform;
		// The int overload excludes the upper bound, so with 5 entries the start is waypoint 1, 2
		// or 3.
		sira = Random.Range(1,wayPoints.Length-1);
		transform.position  = wayPoints[sira].position ;
	}
	
	// Update is called once per frame
	void Update () {
	        if (!_attack) {
				FLY();
				CheckAttackTime();
			}else{
			attack();
		}
	}

	private void attack(){
		float _mesafe = Vector3.Distance(transform.position,_player.position) ;
		// Within 20 units it plays the attack and schedules ClearAttack 5 seconds later to return
		// to flight; farther away it homes on a point 5 units above the player.
		if(_mesafe < 20f){
			_anim.Play("attack");
			Invoke("ClearAttack",5f);
		}else{
			Vector3 d = (_player.position  + new Vector3(0f,5f,0f))- transform.position ;
			Quaternion r = Quaternion.LookRotation (d);				
			transform.rotation = Quaternion.Slerp (transform.rotation, r, Time.deltaTime / 2);
			transform.Translate (Vector3.forward / 2);
			_anim.Play("flight");
		}	
	}

	private void ClearAttack(){
		_attack = false;
		_anim.Play("flight");
	}

	private void CheckAttackTime(){
		_attackTime -= Time.deltaTime;
		if(_attackTime <= 0){
			_attack = true;
			_attackTime = _t;
		}
	}
	private void FLY(){
		float _mesafe = Vector3.Distance(transform.position,wayPoints[sira].position );
			Vector3 d = wayPoints[sira].position  - transform.position ;
			Quaternion r = Quaternion.LookRotation (d);				
			transform.rotation = Quaternion.Slerp (transform.rotation, r, Time.deltaTime / 2);
			transform.Translate (Vector3.forward / 2);
			// Coming within 20 units advances to the next waypoint, wrapping from the last back to
			// 1.
			if(_mesafe < 20f){
				sira++;
				if(sira > wayPoints.Length -1){
					sira = 1;
				}
			}
	}
}
