/*
 * Each time this object is enabled, it grows from unit scale by about (1 + m_scaleSpeed × frame
 * time) per frame. With m_scaleSpeed 0.5, doubling takes about 1.4 s. When either axis reaches
 * m_maxScale, it instantiates m_puzzlePic once per enable.
 */
using UnityEngine;

public class MirrorWordPuzzle : MonoBehaviour
{
    public Sprite m_puzzlePic;
    public Sprite[] m_letters;
    public Vector3 m_maxScale;
    public float m_scaleSpeed;

    bool _growing = true;
    private void OnEnable()
    {
        this.transform.localScale = new Vector3(1f, 1f, 1f);
        _growing = true;
    }
    private void Update()
    {
        if (m_maxScale.x > this.transform.localScale.x && m_maxScale.y > this.transform.localScale.y)
        {
            this.transform.localScale += this.transform.localScale * m_scaleSpeed * Time.deltaTime;
        }
        else if (_growing)
        {
            Debug.Log("display puzzle");
            Instantiate(m_puzzlePic);
            _growing = false;
        }
    }
}
