/*
 * Tracks a hunger value from 0 to 100, loaded from and saved to ES2 under a per-world key, and
 * shows it as the fill amount of the Image on _canObject. In Survival mode Update drains it by one
 * unit every 15 seconds, so a full bar empties in 1500 seconds. Below 22 a warning text appears;
 * DebugSil clears it after 2 seconds and Debug2 re-arms the warning 1 second later. Eating raises
 * the value, and AcKayit must be called to persist it.
 */
using UnityEngine;
using UnityEngine.UI;

public class AclikSistemi : MonoBehaviour {
	public Animator _amim;
	public float _aclik = 100f;
	public GameObject _canObject;
	public AudioClip _effect;
	public Text _debug;//status text
	private Image _mask;
	private bool _uyari = true;
	private readonly int _yemek = Animator.StringToHash ("yemek");
	// Use this for initialization
	void Start () {
		if(ES2.Exists(PauseGUI.worldName)){
			if(ES2.Exists(PauseGUI.worldName + "W?tag=_aclik")){
				_aclik = ES2.Load<float>(PauseGUI.worldName + "W?tag=_aclik");
			}else{
				_aclik = 100;
				ES2.Save(_aclik, PauseGUI.worldName + "W?tag=_aclik");
			}

		}
		_mask = _canObject.GetComponent<Image> ();
		_mask.fillAmount = _aclik * 0.01f; // FOR CONVERT TO 100

	}
 
	// Update is called once per frame
	void Update () {
		if (mainMenuManager._gameMode == (int)GameType.GameMode.Survival) {
						_aclik -= Time.deltaTime / 15f;
						_aclik = Mathf.Clamp (_aclik, 0f, 100f);
						_mask.fillAmount = _aclik * 0.01f;
				}
		// Below 1 the object takes 100 through CanDus and hunger resets to 100; _uyari blocks
		// repeats until Debug2 sets it back.
		if (_aclik < 22f && _uyari) {
						if(_aclik < 1){
							GameObject evn = GameObject.FindGameObjectWithTag("eventManager");
							if(evn){
								evn.BroadcastMessage("SendEvent","From Hungry", SendMessageOptions.DontRequireReceiver);
							}
							gameObject.SendMessage("CanDus",100,SendMessageOptions.DontRequireReceiver);
							_aclik = 100;
						}
						_debug.text = "You are hungry";
						Invoke ("DebugSil", 2f);
			_uyari = false;
				}
	}

	private void DebugSil(){
		_debug.text = string.Empty;
		Invoke ("Debug2", 1f);
	}

	private void Debug2(){
		_uyari = true;
	}

	private void AcDus(float num){
		_aclik -= num;
	}

	public void PastaEkle(float num){
		GetComponent<AudioSource>().PlayOneShot(_effect);
		_aclik += num;
	}

	public void AcEkle(float num){
		GetComponent<AudioSource> ().PlayOneShot (_effect);
		_amim.Play (_yemek);
		_aclik += num;
	}

	public void AcKayit(){
		if (ES2.Exists (PauseGUI.worldName)) {
				ES2.Save (_aclik, PauseGUI.worldName + "W?tag=_aclik");
		}
	}
	
}
