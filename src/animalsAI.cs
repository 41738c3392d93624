/*
 * Drives a voxel-world animal through a CharacterMotor. Each frame, Update measures the distance
 * to the Player-tagged object, freezes the animal beyond 40 units, destroys it in water or below y
 * 0, and then steers it by its AILevel. A yabani animal wanders through a timed random state when
 * far, and runs with a decaying burst when within 8 units. Obstacles are found by casting a short
 * ray into Map.instance. Can is the hit entry point: it subtracts weapon power, flashes the
 * renderers through RenkEfekt, forces flee state 7 (which ZiplaSil clears a second later) and
 * drops _et on death.
 */
using UnityEngine;
using System.Collections;

public class animalsAI : MonoBehaviour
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
	/// <summary>
	/// Seconds left before the next random AIState pick in the far wandering branch; reset to 3
	/// after each pick.
	/// </summary>
	float AITime = 3;
	public Transform rayPoint;
	Transform player;
	float mesafe;
	/// <summary>
	/// Wandering state: 0 to 3 from the random pick, or 7 when set by Can for fleeing; ZiplaSil
	/// puts it back to 0.
	/// </summary>
	int AIState;

	/// <summary>
	/// Burst added to forward input while the player is near; starts at 1, drains by a fifth per
	/// second, and nothing in this class raises it again.
	/// </summary>
	private float _enerji = 1;
	bool sesCal = true;


	/// <summary>
	/// Health; Can subtracts the weapon power and destroys the animal once this reaches 1 or less.
	/// </summary>
	public float _can = 10;
	public Transform _et;
	/// <summary>
	/// Cooldown in seconds between near-player sounds; set to 3 when a sound plays, but only
	/// counted down in the far branch.
	/// </summary>
	public float _soundTime;

	CharacterMotorSwimming swimmingMotor;



	void Awake ()
	{
		movementMotor = GetComponent ("CharacterMotor") as CharacterMotor;
		// Both player and oyuncu hold the Player-tagged transform, so the scene needs an object
		// with that tag.
		player = GameObject.FindWithTag ("Player").transform;
		swimmingMotor = GetComponent ("CharacterMotorSwimming") as CharacterMotorSwimming;
	
	}

	void Start ()
	{
		transform.eulerAngles = new Vector3 (0, Random.Range (0, 360), 0);
		oyuncu = GameObject.FindWithTag ("Player").transform;
		anim = GetComponent ("Animator") as Animator;
	}
	public Renderer[] _renders;
	void Update ()
	{

		mesafe = Vector3.Distance (transform.position, player.position);

		// Beyond 40 units a grounded animal is frozen by disabling both the Animator and the motor
		// and skipping the rest of Update; re-enabling checks anim.enabled alone.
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

		if (swimmingMotor.IsInWater ()) {
						// The destroy is delayed by 1 second, so the checks below keep running
						// until the object is removed.
						Destroy (gameObject, 1);
				}

		if (transform.position.y < 0) {
						Destroy (gameObject);
				}
		// AILevel.saldirgan has no branch in Update, so such an animal only gets the culling and
		// destroy checks above.
		if (AI == AILevel.yabani) {
						if (mesafe > 8) {


								AITime -= Time.deltaTime;

								if (AITime <= 0) {
										// Random.Range with ints excludes the maximum, so this
										// yields 0 to 3. States 2 and 3 fall to default, making
										// grazing three picks in four. A state 7 set by Can is
										// overwritten here when the timer expires.
										AIState = Random.Range (0, 4);
										AITime = 3;
								}
								switch (AIState) {
								case 0:

										anim.Play ("otlanma");
										movementMotor.inputMoveDirection = Vector3.zero;

										break;
								case 1://yuru
										if (movementMotor.IsGrounded ()) {

												// Adds 0.1 degree of yaw per frame, so the walk
												// curves slowly.
												float smoothinRot = transform.eulerAngles.y + 0.1f;
												transform.eulerAngles = new Vector3 (0, smoothinRot, 0);

												anim.Play ("yurume");

												// ClampMagnitude leaves this 0.5 forward input
												// unchanged, since it is already under 1.
												Vector3 directionn = new Vector3 (0f, 0, 0.5f);
												directionn = Vector3.ClampMagnitude (directionn, 1F);
												movementMotor.inputMoveDirection = transform.TransformDirection (directionn);

												Vector3 ileri = transform.TransformDirection (Vector3.forward);
												
												Ray _ray = new Ray (rayPoint.position, ileri);
																				
												Vector3i _hit;
												Vector3i _hitPos;
												// Casts 0.5 units ahead from rayPoint into the block
												// map. A solid hit always turns the animal 45
												// degrees and sets a jump only for Grass, Dirt or
												// Sand; a miss clears the jump flag.
												bool foundaN = MapRayIntersection.Raycast (Map.instance, _ray, 0.5F, out _hit, out _hitPos);
												if (foundaN) {
														Block hitBlock = Map.instance.GetBlock (_hit).block;
														if (hitBlock.IsSolid ()) {
									
																if (hitBlock.name == "Grass" || hitBlock.name == "Dirt" || hitBlock.name == "Sand")
																		movementMotor.inputJump = true;
																float smoothin = transform.eulerAngles.y + 45;
																transform.eulerAngles = new Vector3 (0, smoothin, 0);
														}
												} else {
														movementMotor.inputJump = false;
												}
										}
					
					
					
					
										break;

								case 7://kac

										// Plays the clip whenever the source is idle, so the sound
										// repeats for as long as the animal flees.
										if (!GetComponent<AudioSource> ().isPlaying) {
												GetComponent<AudioSource> ().PlayOneShot (ses);
												sesCal = false;
										}
					
					
										if (movementMotor.IsGrounded ()) {
												// While fleeing, the animal jumps on every grounded
												// frame and turns 1 degree per frame.
												movementMotor.inputJump = true;
												float smoothiinRot = transform.eulerAngles.y + 1;
												transform.eulerAngles = new Vector3 (0, smoothiinRot, 0);

												anim.Play ("yurume");

												// The forward input of 3 is clamped to magnitude 1,
												// so fleeing moves at full input.
												Vector3 directionn = new Vector3 (0f, 0, 3f);
												directionn = Vector3.ClampMagnitude (directionn, 1F);
												movementMotor.inputMoveDirection = transform.TransformDirection (directionn);



												Vector3 ileri = transform.TransformDirection (Vector3.forward);
												
												Ray _ray = new Ray (rayPoint.position, ileri);
																				
												Vector3i _hit;
												Vector3i _hitPos;
												bool foundaN = MapRayIntersection.Raycast (Map.instance, _ray, 0.5F, out _hit, out _hitPos);
												if (foundaN) {
														Block hitBlock = Map.instance.GetBlock (_hit).block;
														if (hitBlock.IsSolid ()) {
																if (hitBlock.name == "Grass" || hitBlock.name == "Dirt" || hitBlock.name == "Sand")
																		movementMotor.inputJump = true;
																float smoothin = transform.eulerAngles.y + 45;
																transform.eulerAngles = new Vector3 (0, smoothin, 0);
														}
												} else {
														movementMotor.inputJump = false;
												}
					
										}
										break;

								default:
					
					
										anim.Play ("otlanma");
										movementMotor.inputMoveDirection = Vector3.zero;

										break;
								}

						

								if (_soundTime > 0) {
										_soundTime -= Time.deltaTime;
								}
						} else {
						
								if (movementMotor.IsGrounded ()) {
										// A sound needs sesCal re-armed (it becomes true only when
										// the forward ray misses), an idle source and an expired
										// cooldown. The 3-second cooldown then only runs down
										// after the player is beyond 8 units again.
										if (sesCal && !GetComponent<AudioSource> ().isPlaying && _soundTime < 0.01f) {
												GetComponent<AudioSource> ().PlayOneShot (ses);
												sesCal = false;	
												_soundTime = 3;
										}
								
										if (_enerji > 0) {
												_enerji -= (Time.deltaTime / 5);
										}
										anim.Play ("yurume");
										
										// With _enerji at 1 the input is 1.5 under a clamp of 2,
										// so 1.5 passes. After about 5 seconds _enerji reaches 0
										// and the input settles at 0.5.
										Vector3 direction = new Vector3 (0f, 0, 0.5f + _enerji);
										direction = Vector3.ClampMagnitude (direction, 1F + _enerji);
										movementMotor.inputMoveDirection = transform.TransformDirection (direction);
										
										
										
										Vector3 ileri = transform.TransformDirection (Vector3.forward);
										
										Ray _ray = new Ray (rayPoint.position, ileri);
										
										Vector3i _hit;
										Vector3i _hitPos;
										bool foundaN = MapRayIntersection.Raycast (Map.instance, _ray, 0.5F, out _hit, out _hitPos);
										if (foundaN) {
												Block hitBlock = Map.instance.GetBlock (_hit).block;
												if (hitBlock.IsSolid ()) {
														
														if (hitBlock.name == "Grass" || hitBlock.name == "Dirt" || hitBlock.name == "Sand")
																movementMotor.inputJump = true;
														float smoothin = transform.eulerAngles.y + 45F;
														transform.eulerAngles = new Vector3 (0, smoothin, 0);
												}
										} else {
												movementMotor.inputJump = false;
												sesCal = true;
												// With no block ahead, the animal slerps toward the
												// player's own rotation, not toward the player's
												// position, at a rate of twice the frame time.
												Quaternion hedefQuat = Quaternion.Euler (oyuncu.transform.eulerAngles);
												transform.rotation = Quaternion.Slerp (transform.rotation, hedefQuat, Time.deltaTime * (2));
												
										}
								}
						}

				}
		// An evcil animal stands still unless within 3 units, then creeps forward with input
		// 0.1.
		if (AI == AILevel.evcil) {
				if (mesafe > 3) {
						anim.Play ("otlanma");
						movementMotor.inputMoveDirection = Vector3.zero;
				} else {
						if (movementMotor.IsGrounded ()) {
								anim.Play ("yurume");
								
								Vector3 direction = new Vector3 (0f, 0, 0.1F);
								direction = Vector3.ClampMagnitude (direction, 1F);
								movementMotor.inputMoveDirection = transform.TransformDirection (direction);
								
								
								
								Vector3 ileri = transform.TransformDirection (Vector3.forward);
								
								Ray _ray = new Ray (rayPoint.position, ileri);
								
								Vector3i _hit;
								Vector3i _hitPos;
								bool foundaN = MapRayIntersection.Raycast (Map.instance, _ray, 0.5F, out _hit, out _hitPos);
								if (foundaN) {
										Block hitBlock = Map.instance.GetBlock (_hit).block;
										if (hitBlock.IsSolid ()) {
												
												if (hitBlock.name == "Grass" || hitBlock.name == "Dirt" || hitBlock.name == "Sand")
														movementMotor.inputJump = true;
												float smoothin = transform.eulerAngles.y + 45F;
												transform.eulerAngles = new Vector3 (0, smoothin, 0);
										}
								} else {
										movementMotor.inputJump = false;
								}
						}
				}
		}
	}

	/// <summary>
	/// Tints every renderer's material red for 0.2 seconds, then white. Each entry has its own try,
	/// so one throwing entry, such as a null slot, does not stop the rest; accessing material gives
	/// each renderer its own material instance.
	/// </summary>
	IEnumerator RenkEfekt ()
	{
		var sira = _renders.Length;
		for (var a = 0; a < sira; a++) {
						try {
								_renders [a].material.SetColor ("_Color", Color.red);
						} catch (System.Exception){
						}
				}
		yield return new WaitForSeconds (0.2f);
		for (var a= 0; a<sira; a++) {
			try {
				_renders[a].material.SetColor ("_Color", Color.white);
			}catch(System.Exception){
			}
		}
	}

	/// <summary>
	/// Called per hit. Health drops by the static silahlar._silahPower, so with 10 health and power
	/// 3 the values go 7, 4, 1 and the third hit kills. State 7 only acts while the player is
	/// beyond 8 units, since the near branch ignores AIState.
	/// </summary>
	public void Can ()
	{
		_can -= silahlar._silahPower;
		StartCoroutine ("RenkEfekt");
		if (movementMotor.IsGrounded ()) {
						movementMotor.inputJump = true;
			
						// ZiplaSil, one second later, clears the jump and ends the flee state.
						Invoke ("ZiplaSil", 1);
						Vector3 ileri = player.TransformDirection (Vector3.forward);
						transform.position = transform.position + new Vector3 (0, 0.3F, 0);
				}

		AIState = 7;

		if (_can <= 1) {

						GameObject eventMan = GameObject.FindGameObjectWithTag ("eventManager");
						if (eventMan) {
								if (AI == AILevel.yabani) {
										// The event label depends on AILevel; DontRequireReceiver
										// keeps the broadcast silent when nothing handles
										// SendEvent.
										eventMan.BroadcastMessage ("SendEvent", "Wild Animal ", SendMessageOptions.DontRequireReceiver);
								} else {
										eventMan.BroadcastMessage ("SendEvent", "Animal ", SendMessageOptions.DontRequireReceiver);
								}
						}

						// The _et drop spawns one unit below the animal's position.
						Instantiate (_et, transform.position - Vector3.up, Quaternion.identity);
						Destroy (gameObject);
				}
	}

	/// <summary>
	/// Spawns _et at the animal's own position, unlike Can, which spawns it one unit lower, then
	/// destroys the animal.
	/// </summary>
	void Death ()
	{
		Instantiate (_et, transform.position, Quaternion.identity);
		Destroy (gameObject);
	}

	/// <summary>
	/// Invoked one second after a grounded hit: clears the jump and returns the wandering state to
	/// grazing.
	/// </summary>
	void ZiplaSil ()
	{
		movementMotor.inputJump = false;
		AIState = 0;
	}
}
