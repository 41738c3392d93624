/*
 * Moves a CharacterController creature that walks forward when the player is between 1 and 10
 * units away and idles otherwise. It jumps when a physics ray hits something other than Target or
 * an agac-tagged object. Can counts down three hits and shows the count over labelTransform
 * through OnGUI. On the last hit it lays the body on its side, spawns the Et resource and destroys
 * it after 2 seconds.
 */
using UnityEngine;

public class hayvanZeka : MonoBehaviour
{
	private Vector3 moveDirection = Vector3.zero;
	private Transform oyuncu;
	private CharacterController karakter;
	private float gravity = 20.0F;
	private float speed = 1.0F;
	private float jumpSpeed = 8.0F;
	private bool jump = false;
	public Transform labelTransform;
	public GUISkin mySkin;
	private int zombiCan = 3;
	private bool canGoster = false;
	private bool oldu = false;

	private Animator anim;

	public AudioClip ses;
	bool sesCal = true;

	bool canver = true;


		
		void Start ()
		{
				transform.eulerAngles = new Vector3 (0, Random.Range (0, 360), 0);
				oyuncu = GameObject.FindWithTag ("Player").transform;
				karakter = gameObject.GetComponent<CharacterController> ();
				anim = GetComponent ("Animator") as Animator;
				
		}
		
		void OnGUI ()
		{
				GUI.skin = mySkin;
				if (canGoster) {

						Vector2 boxPosition = Camera.main.WorldToScreenPoint (labelTransform.position);
						// World-to-screen y counts from the bottom while GUI rects count from the
						// top, hence the Screen.height flip.
						GUI.Box (new Rect (boxPosition.x, Screen.height - boxPosition.y, 80, 30), zombiCan + "/" + 3);
				}
		}
		
		void Can ()
		{
		
				zombiCan--;
				canGoster = true;
				if (zombiCan < 1) {
						anim.Play ("otlanma");
			
						karakter.height = 0.3F;
			
						karakter.radius = 0.1F;
						// Disabling the component stops Update and OnGUI, so movement and the
						// label end while the body waits 2 seconds for destruction.
						enabled = false;
						zombiCan = 0;
						oldu = true;
						Destroy (gameObject, 2);
						transform.localEulerAngles = new Vector3 (0, 0, -90);
			
						Instantiate (Resources.Load ("Et"), transform.position, Quaternion.identity);
				}
		}
		
		void Update ()
		{

				if (transform.position.y < -30) {
						Destroy (gameObject);
				}

				if (karakter.isGrounded) {
						//Vector3.Distance to determine player's distance to zombie
						float mesafe = Vector3.Distance (oyuncu.position, transform.position);


						// The creature does not turn toward the player here; it walks along its
						// current facing at speed 1.
						if (mesafe < 10 && mesafe > 1) {

								moveDirection = Vector3.forward;
								moveDirection = transform.TransformDirection (moveDirection);
								// Multiply it by speed.
								
								
								moveDirection *= speed;
								// Sound and the walk animation only play while more than one hit
								// remains.
								if (zombiCan > 1) {
										if (sesCal && !GetComponent<AudioSource> ().isPlaying) {
												GetComponent<AudioSource> ().PlayOneShot (ses);
												sesCal = false;	
										}

										anim.Play ("yurume");
								}
						

								//motoru ile bir seyi vurmak icin raycast kullan
								Vector3 ileri = transform.TransformDirection (Vector3.forward);
								RaycastHit hit;
								if (Physics.Raycast (transform.position, ileri, out hit, 0.8f)) {
										if (hit.collider.gameObject.name != "Target" && hit.collider.gameObject.tag != "agac")
												jump = true;
										//ziplamak icin degisken
								}
								if (jump) {
										// A jump sets an upward velocity of 8; with gravity 20 it
										// peaks after 0.4 seconds.
										moveDirection.y = jumpSpeed;
										jump = false;
								}

						} else {
								if (zombiCan > 1) {
										moveDirection = Vector3.zero;

										sesCal = true;
										// Otherwise, don't move forward
										anim.Play ("otlanma");
								}
						}
					
			
				}
		
				// Apply gravity
				moveDirection.y -= gravity * Time.deltaTime;
		
				// Move the controller
				karakter.Move (moveDirection * Time.deltaTime);
		}
		
	
}
