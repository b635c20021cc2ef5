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
        // Q, like Fire1, needs a new press, so a Q held from the death scene does not restart the
        // game at once.
        if (Input.GetButtonDown("Fire1")|| (Input.GetKeyDown(KeyCode.Q)))
        {
            SceneManager.LoadScene("GameScene");

        }
    }
}
