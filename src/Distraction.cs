/*
 * Drives an Animator from contact with this trigger: while the player is inside, "lookat" is true,
 * and it turns false when the player leaves. Pressing E while any collider stays in the trigger
 * sets "activate", which nothing here clears.
 */
using UnityEngine;

public class Distraction : MonoBehaviour
{
    private CapsuleCollider col;
    private Animator anim;
    // Start is called before the first frame update
    void Start()
    {
        col = this.gameObject.GetComponent<CapsuleCollider>();
        anim = this.gameObject.GetComponent<Animator>();
    }
    private void Update()
    {

    }
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            anim.SetBool("lookat", true);
        }
    }
    void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            anim.SetBool("lookat", true);
        }
        if (Input.GetKey(KeyCode.E))
        {
            anim.SetBool("activate", true);
        }
    }
    void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            anim.SetBool("lookat", false);
        }
    }
}
