/*
 * Controls the player: walking and running sideways, a flashlight that uses up batteries, a knife
 * shown while E is held, slow health regeneration, and damage that ends in the death scene. Enemy,
 * FibPuzzle, MirrorScript and Transition reach it through the static player field. FibPuzzle
 * disables this component while a puzzle is open, which pauses all of Update. Transition writes
 * m_curRoom and Enemy reads it.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    public static Player player;
    public int m_health = 5;
    public int m_maxHealth = 5;
    public int m_totalPuzzles=1;
    public int m_puzzlesSolved;
    public float m_walkSpeed;
    public float m_runSpeed;
    public float m_batteryTime;
    public int m_batteries;
    public GameObject m_interactPrompt;
    public GameObject m_flashlight;
    public GameObject m_knife;
    public Transform m_curRoom;
    public Transform m_playerSprite;
    public float m_timeToRegen;
    public bool m_solving;
    /// <summary>
    /// True while touching a "Mirror" collider; it stops E from drawing the knife, so the key only
    /// opens the puzzle.
    /// </summary>
    private bool m_activatiblePuzzle;
    private float m_curBatteryTimeLeft;
    private float _timer;
    private Animator _animator;
    private Rigidbody2D _body;
    private SpriteRenderer _spriterenderer;
    float h;
    float v;


    // Use this for initialization
    void Start()
    {
        _body = this.gameObject.GetComponent<Rigidbody2D>();
        _animator = m_playerSprite.GetComponent<Animator>();
        _spriterenderer = m_playerSprite.GetComponent<SpriteRenderer>();
        player = this;
    }

    // Update is called once per frame
    void Update()
    {
        // The timer only runs while health is below max and adds 1 health every m_timeToRegen
        // seconds. With 3 s and health 4 of 5, health is back to 5 after about 3 s.
        if (m_health < m_maxHealth)
        {
            if (_timer >= m_timeToRegen)
            {
                m_health++;
                _timer = 0;
            }
            _timer += Time.deltaTime;
        }
        _animator.SetBool("idle", true);

        h = Input.GetAxisRaw("Horizontal");
        v= Input.GetAxisRaw("Vertical");

        if ((Input.GetKey(KeyCode.Q)) || (Input.GetButton("Fire1")))
        {
            // Each battery gives m_batteryTime seconds of held light. With 10 s and 2 batteries,
            // the first held frame loads a battery (1 left), another loads after 10 s (0 left),
            // and the light goes out 10 s later.
            if (m_curBatteryTimeLeft > 0 || m_batteries > 0)
            {
                if (m_curBatteryTimeLeft > 0)
                {
                    m_curBatteryTimeLeft -= Time.deltaTime;
                }
                else
                {
                    m_curBatteryTimeLeft = m_batteryTime;
                    m_batteries--;
                }
                m_flashlight.SetActive(true);
            }
            else
            {
                m_flashlight.SetActive(false);
            }
        }
        else
        {
            m_flashlight.SetActive(false);
        }
        // Right wins when both directions are held. Flipping localScale.x mirrors the sprite along
        // with its children.
        if ((Input.GetKey(KeyCode.D)) || h == 1f)
        {
            _animator.SetBool("idle", false);
            this.transform.localScale = new Vector3(1f, 1f, 1f);
            // Shift or Fire2 picks m_runSpeed over m_walkSpeed. The step is scaled by frame time,
            // so speeds are in units per second.
            if ((Input.GetKey(KeyCode.LeftShift)) || (Input.GetButton("Fire2")))
            {
                _body.MovePosition(this.transform.position + new Vector3((Time.deltaTime * m_runSpeed), 0f, 0f));
                _animator.SetBool("run", true);
                _animator.SetBool("walk", false);
            }
            else
            {
                _animator.SetBool("run", false);
                _animator.SetBool("walk", true);
                _body.MovePosition(this.transform.position + new Vector3((Time.deltaTime * m_walkSpeed), 0f, 0f));
            }


        }
        else if ((Input.GetKey(KeyCode.A)) || h == -1f)
        {
            _animator.SetBool("idle", false);
            this.transform.localScale = new Vector3(-1f, 1f, 1f);
            if ((Input.GetKey(KeyCode.LeftShift)) || (Input.GetButton("Fire2")))
            {
                _body.MovePosition(this.transform.position + new Vector3((Time.deltaTime * -1f * m_runSpeed), 0f, 0f));
                _animator.SetBool("run", true);
                _animator.SetBool("walk", false);
            }
            else
            {
                _animator.SetBool("run", false);
                _animator.SetBool("walk", true);
                _body.MovePosition(this.transform.position + new Vector3((Time.deltaTime * -1f * m_walkSpeed), 0f, 0f));
            }
        }
        else
        {
            _animator.SetBool("run", false);
            _animator.SetBool("walk", false);
            _animator.SetBool("idle", true);
        }
        if (m_activatiblePuzzle)
        {

        }
        else if (Input.GetKey(KeyCode.E))
        {
            m_knife.SetActive(true);
        }
        else
        {
            m_knife.SetActive(false);
        }
    }

    public void damage(int i)
    {
        m_health -= i;
        // Any result below 1 loads the death scene, so a hit of 1 at 1 health kills the player.
        if (m_health < 1)
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene("YouDied");
        }
    }
    void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.tag == "Mirror")
        {
            m_activatiblePuzzle = true;
            m_interactPrompt.SetActive(true);
        }
    }
    void OnTriggerExit2D(Collider2D collider)
    {
        if (collider.tag == "Mirror")
        {
            m_activatiblePuzzle = false;
            m_interactPrompt.SetActive(false);
        }
    }
}
