/*
 * Shows one map entry at a time from haritaListe. GoLeft and GoRight move index within 0 to Length
 * − 1, and Update enables only the entry at index while disabling the rest.
 */
using UnityEngine;

public class MenuManager : MonoBehaviour {

    public GameObject[] haritaListe;
    public int index;
	
    public void GoLeft()
    {
        if(index > 0)
            index--;
    }

    
    public void GoRight()
    {
        if (index < haritaListe.Length - 1)
            index++;
    }
    // Update is called once per frame
    void Update()
    {
        foreach (GameObject e in haritaListe)
        {
            if (haritaListe[index] == e)
            {
                e.SetActive(true);
            }
            else
            {
                e.SetActive(false);
            }
        }
        
    }

}
