/*
 * Turns two gears by 120 degrees for each StartRotate call, at 360 degrees per second, so each
 * turn takes a third of a second; the large gear turns against the small one.
 */
using UnityEngine;

public class UI_RotateGear : MonoBehaviour
{
    public static UI_RotateGear m_pIns = null;

    public GameObject m_GearSmall;
    public GameObject m_GearLarge;

    private float m_angle;
    private bool m_bStart;
    private float m_angleTarget;

    void Awake()
    {
        m_pIns = this;
    } 

    public void StartRotate ()
    {
        m_angleTarget = m_angle + 120;
        m_bStart = true;
    }

	// Update is called once per frame
	void Update ()
    {
        if(!m_bStart)
        {
            return;
        }

        m_angle += Time.deltaTime * 360;

        // Clamping to the target stops exactly 120 degrees on, even when the last frame
        // overshoots.
        if(m_angle > m_angleTarget)
        {
            m_angle = m_angleTarget;
            m_bStart = false;
        }

        m_GearLarge.transform.localRotation = Quaternion.AngleAxis(-m_angle, Vector3.forward);
        m_GearSmall.transform.localRotation = Quaternion.AngleAxis(m_angle, Vector3.forward);
	}
}
