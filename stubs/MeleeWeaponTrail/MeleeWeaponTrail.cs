// Stand-in for the Melee Weapon Trail effect asset: a component on a weapon's tip that, while Emit is on,
// samples the tip's position each frame (relative to a root) to draw a fading ribbon. The points are kept
// as the effect would keep them; no ribbon is drawn.
using System.Collections.Generic;
using UnityEngine;

public class MeleeWeaponTrail : MonoBehaviour
{
	/// <summary>How many recent points the ribbon is made of.</summary>
	public int maxPoints = 30;

	bool _emit;
	Transform _root;
	readonly List<Vector3> _points = new List<Vector3>();

	public bool Emit
	{
		get { return _emit; }
		set { _emit = value; }
	}

	/// <summary>Points are taken relative to this transform (the running character), so the trail moves with it.</summary>
	public void SetRoot(Transform root) { _root = root; }

	/// <summary>Ready to draw: no points, not emitting.</summary>
	public void Init()
	{
		_emit = false;
		_points.Clear();
	}

	public void ClearAllPoint() { _points.Clear(); }

	void LateUpdate()
	{
		if (!_emit) return;
		_points.Add(_root != null ? _root.InverseTransformPoint(transform.position) : transform.position);
		if (_points.Count > maxPoints) _points.RemoveAt(0);
	}
}
