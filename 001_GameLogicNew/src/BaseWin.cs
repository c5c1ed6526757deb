/*
 * Base UI window whose enable and disable hooks call the overridable AddListener and
 * RemoveListener, tying listeners to visibility.
 */
using UnityEngine;
public class BaseWin : MonoBehaviour
{
    public virtual void Init() { }
    public virtual void AddListener() { }
    public virtual void RemoveListener() { }

    public virtual void OnEnable()
    {
        AddListener();
    }

    public virtual void OnDisable()
    {
        RemoveListener();
    }

    public virtual void GoTo(string[] paramss) { }
}
