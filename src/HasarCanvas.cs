using UnityEngine;

public class HasarCanvas : MonoBehaviour
{
    public GameObject karakter;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Turns the label's forward axis toward karakter every frame, so the label follows the
        // character as it moves.
        transform.LookAt(karakter.transform.position);
    }
}
