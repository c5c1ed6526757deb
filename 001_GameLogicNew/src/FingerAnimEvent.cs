/*
 * Exposes one method that plays the "hand" sound through SoundController.
 */
using UnityEngine;

public class FingerAnimEvent : MonoBehaviour
{
    public void _event_fingerhit_start()
    {
        SoundController.m_pIns.PlaySoundByName("hand");
    }
}
