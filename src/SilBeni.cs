using UnityEngine;

public class SilBeni : MonoBehaviour
{
    public float zaman;
    // Start is called before the first frame update
    void Start()
    {
        // Sil is called by name, zaman seconds after Start.
        Invoke("Sil", zaman);
    }

    // Update is called once per frame
    void Update()
    {
      
    }
    void Sil()
    {
        Destroy(this.gameObject);
    }
}
