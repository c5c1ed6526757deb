/*
 * Empty MonoBehaviour base class from which the purchase manager derives.
 */
using UnityEngine;

public class PGIAPManagerBase : MonoBehaviour
{
	public PGIAPManagerBase()
	{}
}
