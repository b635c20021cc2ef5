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

        // Uses GetKey rather than GetKeyDown, so holding Q or Fire1 into this scene leaves it on
        // the very first frame.
        if ((Input.GetKey(KeyCode.Q)) || (Input.GetButton("Fire1")))
            SceneManager.LoadScene("Opening");
    }
}
