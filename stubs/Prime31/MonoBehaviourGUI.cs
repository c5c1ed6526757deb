// Stand-in for the Prime31 plug-ins' MonoBehaviourGUI (namespace Prime31): the base class of their demo
// GUI scripts, a MonoBehaviour that draws debug buttons with OnGUI. Nothing is drawn here.
using UnityEngine;

namespace Prime31
{
	public class MonoBehaviourGUI : MonoBehaviour
	{
	}
}
