/*
 * Plays a drop animation on a spawned item. The item spins while it rises over 0.3 s, flies to
 * DestPosition over 0.6 s, and then destroys itself. DestPosition must be set before the first
 * frame.
 */
using UnityEngine;

public class ItemDropCurve : MonoBehaviour {

    float m_timer = 0;

    public Vector3 DestPosition;
    Vector3 OrigPosition;
    Vector3 HighPosition;

    float m_time;
    float m_upTime = 0.3f;
    float m_flyTime = 0.6f;
    float m_upDistance = 100;

	// Use this for initialization
	void Start () {
        OrigPosition = transform.localPosition;
        // The arc's peak is 100 units straight above the starting point.
        HighPosition = new Vector3(OrigPosition.x, OrigPosition.y + m_upDistance, OrigPosition.z);
	}
	
	// Update is called once per frame
    void Update()
    {
        m_timer += Time.deltaTime;

        // 360 times 3 degrees per second, which is three full turns each second.
        transform.localEulerAngles = new Vector3(0, m_timer * 360 * 3, 0);
        if(m_timer < m_upTime)
        {
            // Quadratic ease-in: at 0.15 s this gives 0.0225 / 0.09 = 0.25, a quarter of the rise.
            m_time = m_timer * m_timer / m_upTime / m_upTime;
            transform.localPosition = Vector3.Lerp(OrigPosition, HighPosition, m_time);
        }
        else if (m_timer < m_upTime + m_flyTime)
        {
            // Time is measured from the end of the rise and then squared, so the flight also
            // speeds up, e.g. 0.3 s into it gives 0.25 of the way.
            m_time = (m_timer - m_upTime)/ m_flyTime;
            m_time = m_time * m_time;
            transform.localPosition = Vector3.Lerp(HighPosition, DestPosition, m_time);
        }
        else
            Destroy(gameObject);
    }
}
