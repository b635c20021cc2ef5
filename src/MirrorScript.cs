/*
 * Links a mirror to the shared FibPuzzle panel. When the player enters, it loads this mirror's
 * hint and answer into the panel; pressing E while inside shows the steam, hides the prompt and
 * opens the panel. Setting Player.m_solving makes enabled Enemies chase the player until the
 * puzzle ends.
 */
using UnityEngine;
using UnityEngine.UI;
public class MirrorScript : MonoBehaviour
{

    public GameObject m_steam;
    public GameObject m_interactPrompt;
    public string m_hint;
    public string m_answer;
    public GameObject m_puzzle;

    

    private FibPuzzle _puzzleControl;
    private Text _hintText;
    private SpriteRenderer _hintRenderer;
    private bool _playerHere;

    // Use this for initialization
    void Start()
    {
        _puzzleControl = m_puzzle.GetComponent<FibPuzzle>();
        _hintText = m_puzzle.GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        if (_playerHere)
        {
            if (Input.GetKeyDown(KeyCode.E))
            {
                m_steam.SetActive(true);
                m_interactPrompt.SetActive(false);
                // The panel is activated before OpenPuzzle, so the reset digits and the mirror and
                // steam references are in place for its next Update.
                m_puzzle.SetActive(true);
                _puzzleControl.OpenPuzzle(this.gameObject, m_steam);
                Player.player.m_solving = true;
            }
        }

    }


    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            _hintText.text = m_hint;
            _puzzleControl.ans = m_answer;
            _playerHere = true;
        }
    }



    void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            _playerHere = false;
        }
    }
}
