/*
 * Drives a creature each frame from its distance to the object tagged Player. Beyond 40 units it
 * switches its Animator and CharacterMotor off; from 15 to 40 it wanders by a random state
 * re-picked every 3 seconds; within 15 it walks toward the player and, in Survival mode, attacks
 * between 1.5 and 3 units. Every moving branch casts a short map ray ahead to jump or turn at
 * solid blocks. Can() applies a hit: it lowers _can, tints the renderers through RenkEfekt, hops,
 * and forces AIState to 7 until ZiplaSil resets it one second later.
 */
using UnityEngine;
using System.Collections;

public class wildAnimalControl : MonoBehaviour
{
	/// <summary>
	/// Clip played on approach, in state 7 and during attacks; Start also reads its length, so it
	/// must be assigned.
	/// </summary>
	public AudioClip ses;

	/// <summary>
	/// Fetched in Awake; Update toggles it together with the Animator as the player's distance
	/// crosses 40.
	/// </summary>
	CharacterMotor movementMotor;						
    /// <summary>
    /// Same Player-tagged transform as player, but looked up in Start; only used to face the player
    /// while chasing.
    /// </summary>
    Transform oyuncu;

    public Transform rayPoint;
    Animator anim;
    /// <summary>
    /// Set in Awake, which runs before Start, so Update's distance check always has it.
    /// </summary>
    Transform player;
    float mesafe;
    /// <summary>
    /// Random picks give 0 to 3, where 2 and 3 fall to the idle default; 7 is only set by Can.
    /// </summary>
    int AIState;
    /// <summary>
    /// Seconds left before a new random AIState; it only counts down while the animal is in the 15
    /// to 40 band.
    /// </summary>
    float AITime = 3;

    /// <summary>
    /// Cleared when the approach sound plays; set again only when the chase ray hits nothing.
    /// </summary>
    bool sesCal = true;

    public Transform _et;
    /// <summary>
    /// Lowered by each hit in Can; at 1 or less the object is destroyed. With 10 and a weapon power
    /// of 3: 7, 4, 1, so the third hit kills.
    /// </summary>
    public float _can = 10;
    /// <summary>
    /// Drained by deltaTime/10 while chasing on the ground, reaching about 0 after roughly 10
    /// seconds; it adds to the chase speed.
    /// </summary>
    float _enerji = 1;
    /// <summary>
    /// After the approach sound it is set to 3, and it counts down only in the wander band, so the
    /// sound needs time away before it repeats.
    /// </summary>
    public float _soundTime;
    /// <summary>
    /// Starts at twice the clip length, so the first attack frame pushes it past the threshold and
    /// the sound plays at once.
    /// </summary>
    float _attacTimeSound;
    public Renderer[] _renders;

	void Start () 
    {
        // Random starting yaw, so animals spawned together face different ways.
        transform.eulerAngles = new Vector3(0, Random.Range(0, 360), 0);
        oyuncu = GameObject.FindWithTag("Player").transform;
        anim = GetComponent<Animator>();
        _attacTimeSound = ses.length + ses.length;
	}

    private void Awake()
    {
        movementMotor = GetComponent<CharacterMotor>();
        player = GameObject.FindWithTag("Player").transform;
    }

    void Update ()
	{
        // Objects that fall below y 0 are removed.
        if (transform.position.y < 0)
        {
            Destroy(this.gameObject);
        }

        mesafe = Vector3.Distance(transform.position, player.position);

        // Far animals skip all logic and movement until the player comes back within 40.
        if (mesafe > 40f)
        {
            anim.enabled = false;
            movementMotor.enabled = false;
            return;
        }
        else if(!anim.enabled)
        {
            anim.enabled = true;
            movementMotor.enabled = true;
        }

        if (mesafe > 15)
        {
            AITime -= Time.deltaTime;

            if (AITime <= 0)
            {
                // Integer Random.Range excludes the max, giving 0 to 3; this overwrites state 7
                // once the timer runs out.
                AIState = Random.Range(0, 4);
                AITime = 3f;
            }

            switch (AIState)
            {
                case 0:
                    {
                        anim.Play("idle");
                        movementMotor.inputMoveDirection = Vector3.zero;
                        break;
                    }

                case 1:
                    {
                        // Wandering movement is only applied on the ground; in the air the
                        // previous inputs stay.
                        if (movementMotor.IsGrounded())
                        {
                            // A slow 0.1 degree turn each frame combined with half-speed forward
                            // input makes a gentle circle.
                            float donmeYonu = transform.eulerAngles.y + 0.1f;
                            transform.eulerAngles = new Vector3(0, donmeYonu, 0);
                            anim.Play("Walk");
                            Vector3 mesafeMik = new Vector3(0f, 0f, .5f);
                            mesafeMik = Vector3.ClampMagnitude(mesafeMik, 1f);
                            movementMotor.inputMoveDirection = transform.TransformDirection(mesafeMik);


                            Vector3 forward = transform.TransformDirection(Vector3.forward);
                            // A 0.5-unit ray from rayPoint detects the block just ahead.
                            Ray r = new Ray(rayPoint.position, forward);
                            Vector3i vi;
                            Vector3i before;
                            if (MapRayIntersection.Raycast(Map.instance, r, 0.5f, out vi, out before))
                            {
                                Block ne = Map.instance.GetBlock(vi).block;
                                if (ne.IsSolid())
                                {
                                    // Jump only over these three block names; any other solid
                                    // block just turns the animal 45 degrees.
                                    if (ne.name == "Grass" || ne.name == "Dirt" || ne.name == "Sand")
                                    {
                                        movementMotor.inputJump = true;
                                    }

                                    float yon = transform.eulerAngles.y + 45;
                                    transform.eulerAngles = new Vector3(0, yon, 0);
                                }
                            }
                            else
                            {
                                // Nothing ahead, so a jump set on an earlier frame is released.
                                movementMotor.inputJump = false;
                            }


                        }

                        break;
                    }

                // State after being hit: it turns 1 degree per frame, jumps on every grounded
                // frame, and moves at full clamped speed, since a magnitude of 3 is clamped to 1.
                case 7:
                    {
                        // Plays the clip only if nothing is already playing, so it doesn't stack
                        // each frame.
                        if (!GetComponent<AudioSource>().isPlaying)
                        {
                            GetComponent<AudioSource>().PlayOneShot(ses);
                            sesCal = false;
                        }
                        if (movementMotor.IsGrounded())
                        {
                            movementMotor.inputJump = true;

                            float donmeYonu = transform.eulerAngles.y + 1;
                            transform.eulerAngles = new Vector3(0, donmeYonu, 0);
                            anim.Play("Walk");
                            Vector3 mesafeMik = new Vector3(0f, 0f, 3f);
                            mesafeMik = Vector3.ClampMagnitude(mesafeMik, 1f);
                            movementMotor.inputMoveDirection = transform.TransformDirection(mesafeMik);


                            Vector3 forward = transform.TransformDirection(Vector3.forward);
                            Ray r = new Ray(rayPoint.position, forward);
                            Vector3i vi;
                            Vector3i before;
                            if (MapRayIntersection.Raycast(Map.instance, r, 0.5f, out vi, out before))
                            {
                                Block ne = Map.instance.GetBlock(vi).block;
                                if (ne.IsSolid())
                                {
                                    if (ne.name == "Grass" || ne.name == "Dirt" || ne.name == "Sand")
                                    {
                                        movementMotor.inputJump = true;
                                    }
                                    float yon = transform.eulerAngles.y + 45;
                                    transform.eulerAngles = new Vector3(0, yon, 0);
                                }
                            }
                            else
                            {
                                movementMotor.inputJump = false;
                            }


                        }
                        break;
                    }


                default:
                    {
                        anim.Play("idle");
                        movementMotor.inputMoveDirection = Vector3.zero;
                        break;
                    }
            }

            if (_soundTime > 0)
            {
                _soundTime -= Time.deltaTime;
            }
        }
        else
        {
            // All chase logic waits for ground contact.
            if (movementMotor.IsGrounded())
            {
                // The approach sound needs the gate open, a silent source and the cooldown spent.
                if (sesCal && !GetComponent<AudioSource>().isPlaying && _soundTime < 0.01f)
                {
                    GetComponent<AudioSource>().PlayOneShot(ses);
                    sesCal = false;
                    _soundTime = 3;
                }

                if (_enerji > 0)
                {
                    _enerji -= Time.deltaTime / 10;
                }

                Vector3 mesafeMik;

                // Attack window; closer than 1.5 falls to the walking branch and keeps pushing
                // forward.
                if (mesafe > 1.5f && mesafe < 3)
                {
                    if (mainMenuManager._gameMode == (int)GameType.GameMode.Survival)
                    {
                        anim.Play("Attack");
                        // Sends 2 through CanDus on every frame spent in the window; SendMessage
                        // doesn't fail if the player has no receiver.
                        player.SendMessage("CanDus", 2f, SendMessageOptions.DontRequireReceiver);


                        // Accumulates time so the attack sound repeats every two clip lengths, not
                        // every frame.
                        _attacTimeSound += Time.deltaTime;
                        if (_attacTimeSound> ses.length + ses.length)
                        {
                            GetComponent<AudioSource>().PlayOneShot(ses);
                            _attacTimeSound = 0;
                        }
                    }

                    mesafeMik = Vector3.zero;
                }
                else
                {
                    anim.Play("Walk");
                    // Forward input of 0.5 plus _enerji: 1.5 at full energy, near 0.5 once
                    // drained.
                    mesafeMik = new Vector3(0f, 0f, .5f + _enerji);
                    mesafeMik = Vector3.ClampMagnitude(mesafeMik, 1f + _enerji);
                }

                movementMotor.inputMoveDirection = transform.TransformDirection(mesafeMik);

                Vector3 forward = transform.TransformDirection(Vector3.forward);
                Ray r = new Ray(rayPoint.position, forward);
                Vector3i vi;
                Vector3i before;
                if (MapRayIntersection.Raycast(Map.instance, r, 0.5f, out vi, out before))
                {
                    Block ne = Map.instance.GetBlock(vi).block;
                    if (ne.IsSolid())
                    {
                        if (ne.name == "Grass" || ne.name == "Dirt" || ne.name == "Sand")
                        {
                            movementMotor.inputJump = true;
                        }
                        // Turns away from a solid block; it faces the player again on the next
                        // frame whose ray is clear.
                        float yon = transform.eulerAngles.y + 45;
                        transform.eulerAngles = new Vector3(0, yon, 0);
                        
                    }
                }
                else
                {
                    movementMotor.inputJump = false;
                    // A clear path reopens the approach sound gate.
                    sesCal = true;

                    // Faces the player on the horizontal plane, using its own y so it doesn't
                    // tilt.
                    transform.LookAt(new Vector3(oyuncu.position.x, transform.position.y, oyuncu.position.z));
                }
            }
        }
	}

    /// <summary>
    /// Tints every renderer red for 0.2 seconds, then white; each renderer has its own try, so one
    /// failure doesn't skip the rest.
    /// </summary>
    IEnumerator RenkEfekt()
    {
        int sira = _renders.Length;
        for (int i = 0; i < sira; i++)
        {
            try
            {
                _renders[i].material.SetColor("_Color", Color.red);
            }
            catch (System.Exception)
            {
                
                
            }
        }

        yield return new WaitForSeconds(0.2f);
        for (int i = 0; i < sira; i++)
        {
            try
            {
                _renders[i].material.SetColor("_Color", Color.white);
            }
            catch (System.Exception)
            {
                
                
            }
        }
    }
    
    /// <summary>
    /// Applies one hit; the amount comes from the static silahlar._silahPower.
    /// </summary>
    public void Can()
    {
        _can -= silahlar._silahPower;
        // Started by name so it runs as a coroutine beside the rest of the hit logic.
        StartCoroutine("RenkEfekt");

        //Ziplat
        if (movementMotor.IsGrounded())
        {
            movementMotor.inputJump = true;
            // Releases the jump and sets AIState to 0 after one second, ending state 7; this is
            // only scheduled when the hit lands on the ground.
            Invoke("ZiplaSil", 1);

            Vector3 forward = transform.TransformDirection(Vector3.back);
            // Lifts the animal 2 units straight up.
            transform.position = transform.position + new Vector3(0, 2f, 0);
        }

        // Set even when airborne, so state 7 then lasts until the wander timer re-picks.
        AIState = 7;

        if (_can <= 1)
        {
            if (_et)
            {
                // Drops _et one unit below the animal, if one is assigned.
                Instantiate(_et, (transform.position) - Vector3.up, Quaternion.identity);
            }

            Destroy(this.gameObject);
        }
    }

    /// <summary>
    /// Drops _et at the animal's own position, without Can's offset, then destroys it.
    /// </summary>
    void Death()
    {
        if (_et)
        {
            Instantiate(_et, transform.position, Quaternion.identity);
        }

        Destroy(this.gameObject);
    }
    /// <summary>
    /// Runs by Invoke from Can; it clears the jump input and returns to idle.
    /// </summary>
    void ZiplaSil()
    {
        movementMotor.inputJump = false;
        AIState = 0;
    }
}
