using UnityEngine;


public class CRotateBody : MonoBehaviour
{

    Transform m_transform;
    public float m_speed;
    // Use this for initialization
    void Awake()
    {
        m_transform = transform;
    }
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Adds m_speed degrees of yaw per frame, so spin rate follows frame rate: 2 at 60 fps
        // gives 120 degrees per second.
        Vector3 aAngles = m_transform.rotation.eulerAngles;
        aAngles.y += m_speed;
        m_transform.rotation = Quaternion.Euler(aAngles);
    }
}
