/*
 * An empty component with only an empty constructor and no behaviour.
 */
using UnityEngine;

public class OptimizeCollider : MonoBehaviour
{
    public OptimizeCollider()
    {
    }
}
