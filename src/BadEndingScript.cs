using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class BadEndingScript : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Pressing the primary fire button on the bad ending returns to the title scene.
        if (Input.GetButtonDown("Fire1"))
        {
            SceneManager.LoadScene("Opening");

        }
    }
}
