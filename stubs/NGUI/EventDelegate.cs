// Stand-in for NGUI's EventDelegate (Tasharen's NGUI UI kit): a call to make when a widget event happens,
// either a method named on a target MonoBehaviour (as the inspector wires it) or a C# callback.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[System.Serializable]
public class EventDelegate
{
	public delegate void Callback();

	[SerializeField] MonoBehaviour mTarget;
	[SerializeField] string mMethodName;
	[System.NonSerialized] Callback mCallback;

	public EventDelegate(Callback call) { mCallback = call; }
	public EventDelegate(MonoBehaviour target, string methodName) { mTarget = target; mMethodName = methodName; }

	/// <summary>Runs the callback, or the named method (public or not, no arguments) on the target.</summary>
	public bool Execute()
	{
		if (mCallback != null)
		{
			mCallback();
			return true;
		}
		if (mTarget != null && !string.IsNullOrEmpty(mMethodName))
		{
			MethodInfo method = mTarget.GetType().GetMethod(mMethodName,
				BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, System.Type.EmptyTypes, null);
			if (method == null)
			{
				Debug.LogError("EventDelegate: " + mTarget.GetType() + " has no method " + mMethodName + "()");
				return false;
			}
			method.Invoke(mTarget, null);
			return true;
		}
		return false;
	}

	bool Matches(Callback call) { return mCallback != null && mCallback == call; }

	/// <summary>Runs every delegate of the list in order (over a copy, so a delegate may change the list).</summary>
	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		foreach (EventDelegate del in list.ToArray())
			if (del != null) del.Execute();
	}

	/// <summary>Replaces the list's content with the one callback.</summary>
	public static void Set(List<EventDelegate> list, Callback callback)
	{
		if (list == null) return;
		list.Clear();
		list.Add(new EventDelegate(callback));
	}

	/// <summary>Appends the callback unless the list already holds it.</summary>
	public static EventDelegate Add(List<EventDelegate> list, Callback callback)
	{
		if (list == null) return null;
		foreach (EventDelegate d in list)
			if (d != null && d.Matches(callback)) return d;
		EventDelegate del = new EventDelegate(callback);
		list.Add(del);
		return del;
	}
}

/// <summary>Lets a delegate list be set in place: <c>tween.onFinished.Set(() => ...)</c> is EventDelegate.Set.</summary>
public static class EventDelegateListExtensions
{
	public static void Set(this List<EventDelegate> list, EventDelegate.Callback callback)
	{
		EventDelegate.Set(list, callback);
	}
}
