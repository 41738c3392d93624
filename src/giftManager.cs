using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class giftManager : MonoBehaviour {

	public float _sure = 60.0f;
    private float _sabiZaman = 60.0f;
    private float _bar = 0.0f;

	private bool _ilk = true;    

	public Image _grafik;
	public Text _yazi;

	public bool hediye;
    public List<int> idler;
    public List<int> miktarlar;

    public List<Sprite> iconlar;

	public Inventory env;

	public GameObject hediyeslot;
	public Image icon;
	public Text miktarYazi;	

	// Use this for initialization
	void Start () {
	}

    void Update()
    {
        float dakika = Mathf.Floor(_sure / 60);
        float saniye = _sure % 60;

        if (!hediye)
        {
            _sure -= Time.deltaTime;
            _yazi.text = dakika.ToString("00") + ":" + Mathf.Floor(saniye).ToString("00");
            _bar = _sure / _sabiZaman;

            _grafik.enabled = true;
        }
        else
        {
            _yazi.text = "Ready !";
            _grafik.enabled = false;
        }

        if (_sure < 0) { hediye = true; _sure = 180 + 1; _sabiZaman = 180 + 1; }
        _grafik.fillAmount = _bar;
    }

    public void HediyeAl()
    {
		if(hediye == true)
		{
        	hediye = false;
#if !UNITY_5
			UnityEngine.Random.seed = (int)System.DateTime.Now.Ticks;
#endif
            int hediyeSec = UnityEngine.Random.Range(0, idler.Count);
			int ID = idler[hediyeSec];
			int miktar = miktarlar[hediyeSec];
			
			hediyeslot.GetComponent<EMOpenCloseMotion>().Open(true);
			
			//Resimi ve yazıyı güncelle.
			icon.sprite = iconlar[hediyeSec];
			miktarYazi.text = miktarlar[hediyeSec].ToString();
			
			//Hediyeyi bize ver.
            env.addItemToInventory(ID, miktar);

            //Reklam Göster
            StartCoroutine("Reklam");
            GameObject eventManager = GameObject.FindGameObjectWithTag("eventManager");
			if(eventManager)
			{
				eventManager.BroadcastMessage("SendEventGift","Clicked", SendMessageOptions.DontRequireReceiver);
			}
		}		
    }

    IEnumerator Reklam()
    {
        Heyzap.HZIncentivizedAd.Fetch();
        Debug.Log("Reklam Cagrildi");

        int cnt = 0;
        bool wait = true;
        while (wait && cnt < 5)
        {
            wait = !Heyzap.HZIncentivizedAd.IsAvailable();
            yield return new WaitForSeconds(1);
            cnt++;
        }

        if (!wait)
        {
            Heyzap.HZIncentivizedAd.Show();
        }
    }	
}
