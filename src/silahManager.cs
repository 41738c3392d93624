/*
 * Shows one of five weapon objects based on this object's name: balyoz, keser, kilic and yay pick
 * silah[0] to silah[3], and any other name picks silah[4]. Each branch activates exactly one of
 * them and deactivates the other four, so silah needs at least five entries.
 */
using UnityEngine;

public class silahManager : MonoBehaviour
{
	public GameObject[] silah;

	private GameObject kamera;

	private void Start()
	{
		this.kamera = GameObject.FindWithTag("MainCamera");
	}

	public void silahSec()
	{
		if (base.gameObject.name == "balyoz")
		{
			this.silah[0].SetActive(true);
			this.silah[1].SetActive(false);
			this.silah[2].SetActive(false);
			this.silah[3].SetActive(false);
			this.silah[4].SetActive(false);
		}
		else if (base.gameObject.name == "keser")
		{
			this.silah[0].SetActive(false);
			this.silah[1].SetActive(true);
			this.silah[2].SetActive(false);
			this.silah[3].SetActive(false);
			this.silah[4].SetActive(false);
		}
		else if (base.gameObject.name == "kilic")
		{
			this.silah[0].SetActive(false);
			this.silah[1].SetActive(false);
			this.silah[2].SetActive(true);
			this.silah[3].SetActive(false);
			this.silah[4].SetActive(false);
		}
		else if (base.gameObject.name == "yay")
		{
			this.silah[0].SetActive(false);
			this.silah[1].SetActive(false);
			this.silah[2].SetActive(false);
			this.silah[3].SetActive(true);
			this.silah[4].SetActive(false);
		}
		else
		{
			this.silah[0].SetActive(false);
			this.silah[1].SetActive(false);
			this.silah[2].SetActive(false);
			this.silah[3].SetActive(false);
			this.silah[4].SetActive(true);
		}
	}
}
