/*
 * Runs a two-digit code-entry panel opened by a mirror. Up and Down spin the selected digit, Left
 * and Right choose the digit, and Submit compares the shown text with the expected answer. A
 * correct code removes the mirror, gives back player control and counts the solve, loading an
 * ending once every puzzle is done. A wrong code hurts the player and closes the panel, and Update
 * only runs while the panel is active.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class FibPuzzle : MonoBehaviour
{
    public static FibPuzzle puzzle;

    public KeyCode up;
    public KeyCode down;
    public KeyCode left;
    public KeyCode right;
    public KeyCode submit;
    // Start is called before the first frame update
    void Start()
    {
        puzzle = this;

    }

    /// <summary>
    /// MirrorScript overwrites this when the player enters a mirror's trigger. It is compared as
    /// text against two shown digits, so it matches only a two-character value such as "32".
    /// </summary>
    public string ans = "32";
    public int playAns;
    public Text AnswerText;
    public bool place1set;

    public GameObject m_mirror;
    public GameObject m_steam;

    private int numcount1, numcount2;
    public string selectedAns;

    private bool _answerSelected;
    // Update is called once per frame
    void Update()
    {

        if (Input.GetKeyDown(up))
        {
            _answerSelected = true;


            if (place1set)
            {
                numcount2++;
                numcount2 %= 10;
            }
            else
            {

                numcount1++;
                numcount1 %= 10;
            }

            print(playAns);
        }
        if (Input.GetKeyDown(down))
        {

            _answerSelected = true;
            if (place1set)
            {
                // Adding 9 and then taking mod 10 steps back by one without going negative: 0
                // becomes 9, and 5 becomes 4.
                numcount2 += 9;
                numcount2 %= 10;
            }
            else
            {

                numcount1 += 9;
                numcount1 %= 10;
            }
        }
        Debug.Log("selected" + _answerSelected);

        if (Input.GetKey(right))
        {
            place1set = true;
        }
        else if (Input.GetKey(left))
        {
            place1set = false;
        }
        if (Input.GetKeyDown(submit))
        {
            // AnswerText was last written at the end of the previous frame, so a digit change made
            // in this same frame is not yet part of the comparison.
            if (ans == AnswerText.text)
            {

                Player.player.m_batteries++;
                Solved();
            }
            else
            {
                FailPuzzle();
            }
        }

        AnswerText.text = numcount1.ToString() + numcount2.ToString();
    }
    public void Solved()
    {
        Destroy(m_mirror);
        Player.player.m_batteries++;
        Player.player.enabled = true;
        Player.player.m_solving = false;
        Player.player.m_puzzlesSolved++;
        // The ending depends on whether any Enemy was made hostile.
        if(Player.player.m_puzzlesSolved == Player.player.m_totalPuzzles)
        {
            if (Enemy._hostile)
            {
                SceneManager.LoadScene("BadEnding");
            }
            else
            {
                SceneManager.LoadScene("GoodEnding");
            }
        }
        this.gameObject.SetActive(false);
    }

    public void FailPuzzle()
    {
        m_steam.SetActive(false);
        Player.player.damage(1);
        Player.player.enabled = true;
        Player.player.m_solving = false;
        this.gameObject.SetActive(false);
    }


    public void OpenPuzzle(GameObject mirror, GameObject steam)
    {
        _answerSelected = false;
        Player.player.enabled = false;
        numcount1 = 0;
        numcount2 = 0;
        m_mirror = mirror;
        m_steam = steam;
    }
}
