/*
 * Opens and closes a chest by toggling the Animator's open bool when Fire1 is pressed with the
 * pointer on this chest's collider tagged Sandik within 3 units. It shuts the chest automatically
 * once the player is more than 3 units away. Opening broadcasts SandikAc to this object and its
 * children, and the first opening also reports an event and starts ShowAd.
 */
using UnityEngine;
using System.Collections;
using Heyzap;
using ControlFreak2;

public class ChestContol : MonoBehaviour {
	private Animator _anim;
	private bool _open = false;
	private Transform _player;

	//// Use this for initialization
	void Start () {
		_anim = GetComponent<Animator>();
		_player = GameObject.FindGameObjectWithTag("Player").transform;
	}

	private bool _fistOpen = true;
	// Update is called once per frame
	void Update () {
		float _mesafe = Vector3.Distance(transform.position,_player.position) ;
		if(_mesafe > 3f && _open)
		{
			_open = false;
			_anim.SetBool("open",false);		
		}
		if (CF2Input.GetButtonDown("Fire1")) {
			RaycastHit hit;
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			if (Physics.Raycast (ray, out hit))
			if(hit.collider.tag == "Sandik" && hit.distance <= 3f && hit.transform == transform)
				{
				_open = !_open;
				if(_open){
					_anim.SetBool("open",true);
					gameObject.BroadcastMessage("SandikAc", SendMessageOptions.DontRequireReceiver);
					if(_fistOpen){
						GameObject evn = GameObject.FindGameObjectWithTag("eventManager");
						if(evn){
							evn.BroadcastMessage("SendEventChest","Opened", SendMessageOptions.DontRequireReceiver);
						}
						StartCoroutine("ShowAd");
						_fistOpen = false;
					}
				}else
					_anim.SetBool("open",false);
				}
		}
		}

		IEnumerator ShowAd(){
		HZVideoAd.Fetch();
		int cnt = 0;
		bool wait = true;
		// Polls once a second at most 5 times, so an interstitial that never loads is given up
		// after about 5 seconds; HZVideoAd is fetched, while availability and Show use
		// HZInterstitialAd.
		while(wait && cnt < 5){
			wait = !HZInterstitialAd.IsAvailable();
			yield return new WaitForSeconds(1);
			cnt++;
		}
		
		if(!wait){
			HZInterstitialAd.Show();
		}
	}

}
