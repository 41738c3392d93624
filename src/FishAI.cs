/*
 * Moves a fish around a waypoint loop and switches it to chasing the player when the player is
 * near and in water or drowning. The waypoints are the transforms under the object tagged
 * Waypoints; the patrol index sira skips index 0, which GetComponentsInChildren fills with the
 * root itself. Beyond 100 units the fish is frozen and hidden.
 */
using UnityEngine;

public class FishAI : MonoBehaviour
{
	private Transform[] wayPoints;

	private Transform _player;

	private int sira = 1;

	private Animator _anim;

	public GameObject _mesh;

	private bool _takip = true;

	private void Start()
	{
		GameObject waypointRoot = GameObject.FindGameObjectWithTag("Waypoints");
		this.wayPoints = waypointRoot.GetComponentsInChildren<Transform>();
		this._player = GameObject.FindGameObjectWithTag("Player").transform;
		// Random.Range with ints excludes its upper bound, so with 6 transforms the start index is
		// 1 to 4.
		this.sira = Random.Range(1, this.wayPoints.Length - 1);
		base.transform.position = this.wayPoints[this.sira].position;
		base.transform.position = new Vector3(base.transform.position.x, 23.84f, base.transform.position.z);
		this._anim = base.GetComponent<Animator>();
	}

	private void Update()
	{
		float mesafe = Vector3.Distance(base.transform.position, this._player.position);
		if (mesafe > 100f)
		{
			this._anim.enabled = false;
			this._mesh.SetActive(false);
			base.transform.position = new Vector3(base.transform.position.x, 23f, base.transform.position.z);
		}
		else
		{
			if (!this._anim.enabled)
			{
				this._anim.enabled = true;
				this._mesh.SetActive(true);
			}
			if (mesafe < 60f)
			{
				if (this._player.GetComponent<CharacterMotorSwimming>().IsInWater() || this._player.GetComponent<CharacterMotorSwimming>().IsBogulma())
				{
					this._takip = false;
					// Between 0.5 and 2 units the fish stops and sends CanDus every frame; at any
					// other distance, including closer than 0.5, it steers straight at the player.
					if (mesafe > 0.5f && mesafe < 2f)
					{
						this._player.SendMessage("CanDus", 1f, SendMessageOptions.DontRequireReceiver);
					}
					else
					{
						base.transform.LookAt(this._player.position);
						base.transform.Translate(Vector3.forward / 5f);
					}
				}
				else
				{
					this._takip = true;
				}
			}
			else
			{
				this._takip = true;
			}
			if (this._takip)
			{
				float hedefMesafe = Vector3.Distance(base.transform.position, this.wayPoints[this.sira].position);
				Vector3 hedefYon = this.wayPoints[this.sira].position - base.transform.position;
				Quaternion hedefQuat = Quaternion.LookRotation(hedefYon);
				base.transform.rotation = Quaternion.Slerp(base.transform.rotation, hedefQuat, Time.deltaTime);
				// Speed is 0.2 units per frame and is not scaled by frame time.
				base.transform.Translate(Vector3.forward / 5f);
				if (hedefMesafe < 5f)
				{
					this.sira++;
					if (this.sira > this.wayPoints.Length - 1)
					{
						this.sira = 1;
					}
				}
			}
		}
	}
}
