/*
 * Drives a voxel-world NPC much like an animal. FixedUpdate freezes it beyond 40 units and removes
 * it in water or below y 0. A yabani NPC wanders at random when the player is farther than
 * _senseDistance and behaves differently inside it. ZiplamaDenetle is the shared obstacle step:
 * two short rays into Map.instance decide between jumping, turning 90 degrees or facing the
 * player. Can handles hits: it raises _emoLevel to pick an emoji sprite through CheckEmo, flashes
 * the renderers, and either knocks an enemy back or makes a friendly NPC flee; _emoTime later
 * clears the sprite.
 */
using UnityEngine;
using System.Collections;

public class npcAI : MonoBehaviour
{
	public AudioClip ses;
	CharacterMotor movementMotor;
	Transform oyuncu;
		
	public enum AILevel
	{
		evcil = 0,
		yabani = 1,
		saldirgan = 2,
	}
		
	public AILevel AI;
	Animator anim;
	float AITime = 3;
	public Transform rayPoint;
	Transform player;
	float mesafe;
	int AIState;
	
	
	public Transform _et;

	/// <summary>
	/// Starts at 0, so the burst term adds nothing and the drain below never runs unless something
	/// raises it.
	/// </summary>
	float _enerji = 0;
	public float _soundTime = 0;
	bool sesCal = true;
	bool _kac= false;
		
	public SpriteRenderer _emoji;
	public Sprite[] hi;
	public Sprite[] smile;
	public Sprite[] suprise;
	public Sprite[] sad;
	public Sprite[] angry;
	/// <summary>
	/// Hit count plus the greeting level; CheckEmo maps 1 to 5 to sprite sets and anything higher
	/// to angry. Nothing here lowers it.
	/// </summary>
	int _emoLevel;
	/// <summary>
	/// Timer for re-showing the greeting sprite every 3 seconds while the player is within
	/// _senseDistance.
	/// </summary>
	float _checkNexFrame;
	public float _can = 10;
	/// <summary>
	/// Seconds before the shown emoji is cleared; Can sets it to 3, and each expiry resets it to 5.
	/// </summary>
	private float _emoTime = 5;
	public float _damage = 0.3f;
	public float _senseDistance = 8;
	private bool _isClosed = false;

		
	CharacterMotorSwimming swimmingMotor;
	/// <summary>
	/// Enemy NPCs attack within 2 units and are shoved rather than fleeing when hit; Start clears
	/// this in Creative mode.
	/// </summary>
	public bool _isEnemy = false;

	void Awake ()
	{
		movementMotor = GetComponent ("CharacterMotor") as CharacterMotor;	
		player = GameObject.FindWithTag ("Player").transform;
		swimmingMotor = GetComponent ("CharacterMotorSwimming") as CharacterMotorSwimming;
		_emoji.sprite = null;
	}
		
	void Start ()
	{
		transform.eulerAngles = new Vector3 (0, Random.Range (0, 360), 0);
		oyuncu = GameObject.FindWithTag ("Player").transform;
		anim = GetComponent ("Animator") as Animator;
		if (mainMenuManager._gameMode == (int)GameType.GameMode.Creative) {
						_isEnemy = false;
				}
	}
	public Renderer[] _renders;
		
	void FixedUpdate ()
	{
		mesafe = Vector3.Distance (transform.position, player.position);
			
		if (mesafe > 40 && movementMotor.IsGrounded ()) {
			anim.enabled = false;
			movementMotor.enabled = false;
			return;
		} else {
			if (anim.enabled == false) {
				anim.enabled = true;
				movementMotor.enabled = true;
					
			}
		}

		if (_emoLevel > 0) {
			
			// Inside FixedUpdate, Time.deltaTime returns the fixed step, so this countdown runs at
			// the physics rate.
			_emoTime -= Time.deltaTime;
			if (_emoTime <= 0) {
				_emoji.sprite = null;
				_emoTime = 5;
			}
			
		}
			
		if (swimmingMotor.IsInWater ()) {
			Destroy (gameObject, 1);
		}
			
		if (transform.position.y < 0) {
			Destroy (gameObject);
		}
		if (AI == AILevel.yabani) {
			if (mesafe > _senseDistance) {
				
				
				
				AITime -= Time.deltaTime;
					
					
					
				if (AITime <= 0) {
					AIState = Random.Range (0, 4);
					AITime = 3;
				}
				switch (AIState) {
				case 0:
						
					
					
					anim.Play ("idle");
					movementMotor.inputMoveDirection = Vector3.zero;
						
					break;
				case 1://yuru
					if (movementMotor.IsGrounded ()) {
							
						float smoothinRot = transform.eulerAngles.y + 0.1f;
						transform.eulerAngles = new Vector3 (0, smoothinRot, 0);
							
						anim.Play ("Walk");
							
						Vector3 directionn = new Vector3 (0f, 0, 1f);
						directionn = Vector3.ClampMagnitude (directionn, 1F);
						movementMotor.inputMoveDirection = transform.TransformDirection (directionn);
						
						ZiplamaDenetle ();
							
							
							
							
					}
						
						
						
						
					break;
						
				case 7://kac
						
					// State 7 plays no clip here; it only re-arms sesCal once the source is idle.
					if (!GetComponent<AudioSource> ().isPlaying) {
							
						sesCal = true;
					}
						
						
					if (movementMotor.IsGrounded ()) {
							
						movementMotor.inputJump = true;
						float smoothiinRot = transform.eulerAngles.y + 1;
						transform.eulerAngles = new Vector3 (0, smoothiinRot, 0);
							
						anim.Play ("Walk");
							
						Vector3 directionn = new Vector3 (0f, 0, 1f);
						directionn = Vector3.ClampMagnitude (directionn, 1F);
						movementMotor.inputMoveDirection = transform.TransformDirection (directionn);
						ZiplamaDenetle ();
							
							
						
					}
					break;
						
				default:
						
						
					anim.Play ("idle");
					movementMotor.inputMoveDirection = Vector3.zero;
						
					break;
				}
					
					
					
					
							
					
					
				if (_soundTime > 0) {
						
					_soundTime -= Time.deltaTime;
						
				}
			} else {
				
				
				_checkNexFrame -= Time.deltaTime;
				if (_checkNexFrame < 0) {
					// Levels 0 and 1 both become 1 and show a hi sprite; a higher level from hits
					// keeps its sprite until _emoTime clears it.
					if (_emoLevel == 0) {
						_emoLevel = 1;
						CheckEmo (1);
					} else if (_emoLevel == 1) {
						_emoLevel = 1;
						CheckEmo (1);
					}
					_checkNexFrame = 3;
				}
				
				if (movementMotor.IsGrounded ()) {
					// _kac is set by Can on a friendly NPC and never cleared here. After one hit
					// the NPC keeps walking forward without calling ZiplamaDenetle, so it gets no
					// obstacle turns or jumps.
					if (_kac) {
							
							
						if (sesCal && !GetComponent<AudioSource> ().isPlaying && _soundTime < 0.01f) {
							GetComponent<AudioSource> ().PlayOneShot (ses);
							sesCal = false;	
							_soundTime = 3;
						}
							
						if (_enerji > 0) {
							_enerji -= (Time.deltaTime / 5);
						}
							
						anim.Play ("Walk");
							
						Vector3 direction = new Vector3 (0f, 0, 0.5f + _enerji);
						direction = Vector3.ClampMagnitude (direction, 1F + _enerji);
						movementMotor.inputMoveDirection = transform.TransformDirection (direction);
							
							
							
							
					} else {
						
							
						// Between 2 units and _senseDistance the NPC walks forward, and the
						// open-path branch of ZiplamaDenetle turns it to face the player, which
						// steers it closer.
						if(mesafe > 2 && mesafe < _senseDistance){
							anim.Play ("Walk");
								
							Vector3 direction = new Vector3 (0f, 0, 0.5f + _enerji);
							direction = Vector3.ClampMagnitude (direction, 1F + _enerji);
							movementMotor.inputMoveDirection = transform.TransformDirection (direction);
							_isClosed = true;
						}else{
							_isClosed = false;
							movementMotor.inputMoveDirection = Vector3.zero;
							if(!_isEnemy){
							anim.Play ("idle");
							}else{
								anim.Play ("Attack");
								// Enemies send CanDus with twice _damage on every physics step
								// they stay within 2 units; the default 0.3 gives 0.6 per step.
								player.SendMessage("CanDus",_damage*2,SendMessageOptions.DontRequireReceiver);
							}
						}
						
						
						ZiplamaDenetle ();
					}
				}
			}
		}
			
		if (AI == AILevel.evcil) {
			if (mesafe > 3) {
				anim.Play ("idle");
				movementMotor.inputMoveDirection = Vector3.zero;
			} else {
				if (movementMotor.IsGrounded ()) {
					anim.Play ("Walk");
						
					Vector3 direction = new Vector3 (0f, 0, 0.1F);
					direction = Vector3.ClampMagnitude (direction, 1F);
					movementMotor.inputMoveDirection = transform.TransformDirection (direction);
						
					ZiplamaDenetle ();
				}
			}
		}
	}
	/// <summary>
	/// Casts two 1-unit rays ahead, from rayPoint and from one unit higher. A solid lower hit with
	/// a clear upper ray is a one-block step, so it jumps; both solid is a two-high wall, so it
	/// turns 90 degrees. With no lower hit it clears the jump and faces the player; a non-solid
	/// lower hit leaves input unchanged.
	/// </summary>
	public void ZiplamaDenetle(){
		
		Debug.Log("Ziplavoid");
		
		Vector3 ileri = transform.TransformDirection (Vector3.forward);
		
		Vector3 yukari = rayPoint.position + Vector3.up;
		
		Ray _ray = new Ray (rayPoint.position, ileri);
		Ray _ray2 = new Ray (yukari, ileri);
		
		///dunya koordinatlari////
		Vector3i _hit;
		Vector3i _hitPos;
		
		Vector3i _hit2;
		Vector3i _hitPos2;
		
		bool foundaN = MapRayIntersection.Raycast (Map.instance, _ray, 1, out _hit, out _hitPos);
		bool foundaN2 = MapRayIntersection.Raycast (Map.instance, _ray2, 1, out _hit2, out _hitPos2);

		
		if (foundaN) {
			Block hitBlock = Map.instance.GetBlock (_hit).block;
			if (hitBlock.IsSolid ()) {
					
				Debug.DrawLine(rayPoint.position,(Vector3)_hit,Color.red,2);

				Block hitBlock2 = Map.instance.GetBlock (_hit2).block;
				if(_isEnemy && !foundaN2){
					Debug.Log("ad : " + gameObject.name + " değiyor");
					movementMotor.inputJump = true;
				}
				
				if (foundaN2) {
					
						
					if (hitBlock2.IsSolid ()) {
							
							
						Debug.DrawLine(yukari,(Vector3)_hit2,Color.yellow,2);

						float smoothin = transform.eulerAngles.y + 90F;
						transform.eulerAngles = new Vector3 (0, smoothin, 0);
					}
				} else {
					movementMotor.inputJump = true;
				}
					
			}
		} else {
			movementMotor.inputJump = false;
				
				
			// Using its own y in the look target stops the NPC from tilting toward a higher or
			// lower player.
			transform.LookAt(new Vector3(oyuncu.position.x,transform.position.y,oyuncu.position.z));
				
				
		}
				
	}
	IEnumerator RenkEfekt ()
	{
		var sira = _renders.Length;
		for (var a = 0; a < sira; a++) {
			try {
				_renders [a].material.SetColor ("_Color", Color.red);
			} catch (System.Exception) {
			}
		}
		yield return new WaitForSeconds (0.2f);
		for (var a= 0; a<sira; a++) {
			try {
				_renders [a].material.SetColor ("_Color", Color.white);
			} catch (System.Exception) {
			}
		}
	}
		
	public void Can ()
	{
		// If the greeting already set the level to 1, a first hit makes it 2 and shows a smile
		// sprite; an NPC that was never greeted shows hi instead.
		_emoLevel ++;
		_emoTime = 3;
		Debug.Log (_emoLevel);
		CheckEmo (_emoLevel);
		StartCoroutine ("RenkEfekt");
			
			
		_can -= silahlar._silahPower; 
			
			
		GetComponent<AudioSource> ().PlayOneShot (ses);
		if (movementMotor.IsGrounded ()) {
			movementMotor.inputJump = true;
				
			Invoke ("ZiplaSil", 1);
			if(_isEnemy){
			// Enemies are lifted 0.3 units and moved a fifth of a unit along the player's forward,
			// so a hit shoves them in the direction the player faces.
			Vector3 ileri = player.TransformDirection (Vector3.forward/5);
			transform.position = transform.position + new Vector3 (0, 0.3F, 0) + ileri;
			}else{
			Vector3 ileri = player.TransformDirection (Vector3.forward);
			transform.position = transform.position + new Vector3 (0, 0.3F, 0);
			// Friendly NPCs switch to state 7 and set _kac; ZiplaSil resets the state after a
			// second, but not _kac.
			AIState = 7;
			_kac = true;
			}
		}
			
		
			
			
			
		// Death at 1 or less: with the default 10 health and weapon power 3, the third hit kills.
		if (_can <= 1) {
				
			GameObject eventMan = GameObject.FindGameObjectWithTag ("eventManager");
			if (eventMan) {
					if(_isEnemy){
						eventMan.BroadcastMessage ("SendEvent", "Enemy", SendMessageOptions.DontRequireReceiver);
					}else{
						eventMan.BroadcastMessage ("SendEvent", "NPC", SendMessageOptions.DontRequireReceiver);
					}
			}
				
			if(_et){
			// This drop keeps the rotation of _et, whereas Death spawns it unrotated.
			Instantiate (_et, transform.position, _et.rotation);
			}
			Destroy (gameObject);
		}
			
			
	}
		
	void Death ()
	{
		if(_et){
		Instantiate (_et, transform.position, Quaternion.identity);
			}
		Destroy (gameObject);
	}
	/// <summary>
	/// Picks a random sprite from the set for id 1 to 5, and from angry for any other id.
	/// Random.Range on ints excludes the length, so each set needs at least one sprite.
	/// </summary>
	void CheckEmo(int id){
		switch (id) {
		case 1:
			_emoji.sprite = hi [Random.Range (0, hi.Length)];
			break;
		case 2:
			_emoji.sprite = smile [Random.Range (0, smile.Length)];
			break;
		case 3:
			_emoji.sprite = suprise [Random.Range (0, suprise.Length)];
			break;
		case 4:
			_emoji.sprite = sad [Random.Range (0, sad.Length)];
			break;
		case 5:
			_emoji.sprite = angry [Random.Range (0, angry.Length)];
			break;
		default:
			_emoji.sprite = angry [Random.Range (0, angry.Length)];
			break;
		}
		
	}
	/// <summary>
	/// Invoked one second after a grounded hit: clears the jump and returns the wandering state to
	/// idle.
	/// </summary>
	void ZiplaSil ()
	{
		movementMotor.inputJump = false;
		AIState = 0;
	}
}
