using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class DeathControl : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

        // A new press is needed, so the flashlight key held into this scene does not leave it.
        if ((Input.GetKeyDown(KeyCode.Q)) || (Input.GetButtonDown("Fire1")))
            SceneManager.LoadScene("Opening");
    }
}
