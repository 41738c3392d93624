/*
 * Handles the main menu camera. Each frame it resets the time scale to 1, opens a panel when P is
 * pressed or when a tap hits a menu collider, and sets Animator bools that move the camera. Geri
 * clears all three bools to return the camera to its start.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Random = UnityEngine.Random;

public class kameraControl : MonoBehaviour
{

    public GameObject _newWord, _createWorld, _settings, _credits;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Setting the scale every frame undoes any pause that left time stopped when the menu
        // scene loads.
        Time.timeScale = 1;

        if (ControlFreak2.CF2Input.GetKeyDown(KeyCode.P))
        {
            GetComponent<Animator>().SetBool("play", true);
            _newWord.GetComponent<EMOpenCloseMotion>().Open(true);
        }
        if (ControlFreak2.CF2Input.GetButtonDown("Fire1"))
        {
            RaycastHit hit;
            Ray ray = GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(ray, out hit))
            {
                // Menu items are matched by collider name. "Play" opens the new-world panel when a
                // "Records" key exists in PlayerPrefs, and the create-world panel when it does
                // not.
                if (hit.collider.name == "Play")
                {
                    GetComponent<Animator>().SetBool("play", true);
                    if (PlayerPrefs.HasKey("Records"))
                    {
                        _newWord.GetComponent<EMOpenCloseMotion>().Open(true);
                    }
                    else
                    {
                        _createWorld.GetComponent<EMOpenCloseMotion>().Open(true);
                    }

                }

                if (hit.collider.name == "settings")
                {
                    GetComponent<Animator>().SetBool("settings", true);
                    _settings.GetComponent<EMOpenCloseMotion>().Open(true);
                }

                if (hit.collider.name == "credit")
                {
                    GetComponent<Animator>().SetBool("credit", true);
                    _credits.GetComponent<EMOpenCloseMotion>().Open(true);
                }
            }

        }

    }




    /// <summary>
    /// Clears all three Animator bools at once, whichever panel was opened.
    /// </summary>
    public void Geri()
    {
        GetComponent<Animator>().SetBool("play", false);
        GetComponent<Animator>().SetBool("settings", false);
        GetComponent<Animator>().SetBool("credit", false);
    }
}
