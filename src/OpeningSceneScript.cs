using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class OpeningSceneScript : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }
    
    // Update is called once per frame
    void Update()
    {
        // Q is checked with GetKey, so a held Q starts the game immediately, unlike Fire1 which
        // needs a new press.
        if (Input.GetButtonDown("Fire1")|| (Input.GetKey(KeyCode.Q)))
        {
            SceneManager.LoadScene("GameScene");

        }
    }
}
