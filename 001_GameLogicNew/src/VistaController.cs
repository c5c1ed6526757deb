/*
 * Each frame, moves this object to 45 units ahead of the player on z while keeping its own x and
 * y. The player is found once by tag in Awake, and nothing moves if no player was found.
 */
using UnityEngine;
public class VistaController : MonoBehaviour
{
    private GameObject m_Player;

    void Awake()
    {
        m_Player = GameObject.FindWithTag(CommonStr.Instance.PlayerStr);
    }
    // Update is called once per frame
    void Update()
    {
        if (m_Player != null)
        {
            Vector3 Pos = this.gameObject.transform.position;
            Pos.z = m_Player.transform.position.z + 45f;
            this.gameObject.transform.position = Pos;
        }
    } 
}
