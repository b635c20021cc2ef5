using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class GoodendgingScript : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }
    
    // Update is called once per frame
    void Update()
    {
        // Same return path as the bad ending: a fresh Fire1 press loads the title scene.
        if (Input.GetButtonDown("Fire1"))
        {
            SceneManager.LoadScene("Opening");

        }
    }
}
