/*
 * Saves the starting transform, swaps the main texture by partial name, and counts a timer down
 * every frame.
 */
using UnityEngine;
using System.Collections.Generic;

public class GetTexture : MonoBehaviour {

	public Vector3 startPos;
	public Vector3 startRot;

	public float donmeSure = 3.0f;

	public List<Texture> textures = new List<Texture>();	

	// Use this for initialization
	void Start ()
	{
		startPos = transform.position;
		startRot = transform.localEulerAngles;
	}
	
	public void SetTex(string texName){
		foreach(Texture p in textures){
			// Each match is applied in turn, so the last matching texture stays.
			if(p.name.Contains(texName))
			{
				GetComponent<MeshRenderer>().material.SetTexture("_MainTex", p);
			}			
		}
	}

	// Update is called once per frame
	void Update () {
	
		donmeSure -= Time.deltaTime;
		
	}

}
