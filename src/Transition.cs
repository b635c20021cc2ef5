/*
 * Pans the main camera between the x positions of two room anchors when the player walks into this
 * trigger while holding A or D toward the other room. The camera speeds up toward the goal until
 * it is within m_threshold of the midpoint, then reverses the acceleration to brake. It stops when
 * it reaches the goal or when its speed drops below m_threshold. It also sets the player's current
 * room, which Enemy uses.
 */
using UnityEngine;

public class Transition : MonoBehaviour
{
    public Transform m_left;
    
    public Transform m_right;
    public  float m_acc;
    public float m_threshold;
    float _goal;
    bool _moving;
    bool _slowing;
    float _halfway;
    float _speed;
    float _dir;
    // Use this for initialization
    void Start()
    {
        // This midpoint decides which side the camera is on and where braking starts; with anchors
        // at 0 and 20, it is 10.
        _halfway = ((m_left.position.x+ m_right.position.x)/2f);
    }

    // Update is called once per frame
    void Update()
    {
        if(_moving)
        {
            Vector3 pos = Camera.main.transform.position;
            _speed += m_acc * _dir * Time.deltaTime;
            pos.x += _speed * Time.deltaTime;
            if (!_slowing && (Mathf.Abs(_halfway - pos.x) < m_threshold))
            {
                _dir *= -1f;

                _slowing = true;
            }
            else
            {
                if (Mathf.Abs(_goal - pos.x) < m_threshold)
                {
                    _slowing = false;
                    _speed = 0f;
                    _moving = false;
                }
                else if ((Mathf.Abs(_speed) < m_threshold) && _slowing)
                {
                    pos.x = _goal;
                    _slowing = false;
                    _speed = 0;
                    _moving = false;
                }
            }
            Camera.main.transform.position = pos;
        }
    }
    void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.tag == "Player")
        {

            if ((Input.GetKey(KeyCode.A)) && !_moving)
            {
                if (Camera.main.transform.position.x > _halfway)
                {
                    _dir = -1f;
                    _goal = m_left.position.x;
                    _moving = true;
                    _slowing = false;
                    Player.player.m_curRoom = m_left;
                }
            }
            if ((Input.GetKey(KeyCode.D)) && !_moving)
            {
                if (Camera.main.transform.position.x < _halfway)
                {
                    Player.player.m_curRoom = m_right;
                    _dir = 1f;
                    _goal = m_right.position.x;
                    _moving = true;
                    _slowing = false;

                }
                }


        }
    }
}
