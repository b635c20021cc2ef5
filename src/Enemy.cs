/*
 * Moves an NPC sideways toward the player and hurts the player on contact while a shared hostility
 * flag is set or a puzzle is open. A hit from a "Weapon" collider parks this NPC out of the way,
 * sets the static flag for every Enemy and disables its own Update. FibPuzzle later reads that
 * flag to pick the ending. Player.player supplies the position, the current room and the puzzle
 * state.
 */
using UnityEngine;

public class Enemy : MonoBehaviour
{
    public float m_walkSpeed;
    public Transform m_npcSprite;
    public Transform m_home;


    /// <summary>
    /// Static, so one weapon hit makes every Enemy hostile; it is set back to false whenever an
    /// Enemy starts.
    /// </summary>
    public static bool _hostile;
    private Animator _animator;

    private Rigidbody2D _body;

    private SpriteRenderer _spriterenderer;

    // Use this for initialization
    void Start()
    {
        _hostile = false;
        _body = this.gameObject.GetComponent<Rigidbody2D>();
        _animator = this.gameObject.GetComponent<Animator>();
        _spriterenderer = this.gameObject.GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update()
    {

        // Once hostile, it chases only while the player is in this NPC's home room, but it chases
        // in any room while a puzzle is open.
        if ((_hostile && Player.player.m_curRoom == m_home) ||(Player.player.m_solving))
        {
            
            if ((Player.player.transform.position).x > this.transform.position.x)
            {
                Debug.Log("Move Right");
                _spriterenderer.flipX = true;
                _body.MovePosition(this.transform.position + new Vector3((Time.deltaTime * m_walkSpeed), 0f, 0f));
                _animator.SetBool("walk", true);
            }
            else if ((Player.player.transform.position).x < this.transform.position.x)
            {
                Debug.Log("Move Left");
                _spriterenderer.flipX = false;
                _animator.SetBool("walk", true);
                _body.MovePosition(this.transform.position + new Vector3((Time.deltaTime * -1f * m_walkSpeed), 0f, 0f));
            }
            else
            {
                _animator.SetBool("walk", false);
            }
        }
    }

    void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.tag == "Weapon"  )
        {
            Vector3 pos = this.transform.position;
            // Parks it at y = -5 rather than destroying it.
            pos.y = -5f;
            this.transform.position = pos;
            _hostile = true;
            this.enabled = false;
        }
        if (collider.tag == "Player")
        {
            if ((_hostile) || Player.player.m_solving)
            {
                Debug.Log("Damage player");
                Player.player.damage(1);
                if(Player.player.m_solving)
                {
                    // A hit during a puzzle also ends the puzzle, so the player loses 1 health
                    // from this contact and 1 more from FailPuzzle.
                    FibPuzzle.puzzle.FailPuzzle();
                }
            }
        }
    }

    private void OnTriggerStay2D(Collider2D collider)
    {

        // The player is hurt once per contact, on Enter; other contacts are checked each physics
        // step.
        if (collider.tag != "Player")
        {
            OnTriggerEnter2D(collider);
        }

    }
}
