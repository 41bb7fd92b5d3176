// Stands in for NGUI's EventDelegate: a callback, or a method named on a behaviour, kept in event lists.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class EventDelegate
{
	public delegate void Callback();

	MonoBehaviour mTarget;
	string mMethodName;
	Callback mCallback;

	/// <summary>Calls target's method (public or not, no parameters) by name.</summary>
	public EventDelegate(MonoBehaviour target, string methodName)
	{
		mTarget = target;
		mMethodName = methodName;
	}

	public EventDelegate(Callback call)
	{
		mCallback = call;
		mTarget = call != null ? call.Target as MonoBehaviour : null;
		mMethodName = call != null ? call.Method.Name : null;
	}

	public MonoBehaviour target { get { return mTarget; } }
	public string methodName { get { return mMethodName; } }

	/// <summary>False once the behaviour it calls has been destroyed.</summary>
	public bool isValid
	{
		get
		{
			if (mCallback != null) return !(mCallback.Target is MonoBehaviour) || mTarget != null;
			return mTarget != null && !string.IsNullOrEmpty(mMethodName);
		}
	}

	public bool Execute()
	{
		if (!isValid) return false;
		if (mCallback != null)
		{
			mCallback();
			return true;
		}
		for (Type t = mTarget.GetType(); t != null; t = t.BaseType)
		{
			MethodInfo m = t.GetMethod(mMethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
			if (m == null) continue;
			m.Invoke(mTarget, null);
			return true;
		}
		Debug.LogError("Could not find method '" + mMethodName + "' on " + mTarget.GetType());
		return false;
	}

	/// <summary>Two delegates are the same when they call the same method of the same object.</summary>
	public override bool Equals(object obj)
	{
		EventDelegate other = obj as EventDelegate;
		if (other == null) return false;
		if (mCallback != null && !(mCallback.Target is MonoBehaviour)) return mCallback.Equals(other.mCallback);
		return ReferenceEquals(mTarget, other.mTarget) && mMethodName == other.mMethodName;
	}

	public override int GetHashCode() { return mMethodName != null ? mMethodName.GetHashCode() : 0; }

	/// <summary>Runs each delegate of the list in turn; the list may change while it runs.</summary>
	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		for (int i = 0; i < list.Count; i++)
			if (list[i] != null) list[i].Execute();
	}

	/// <summary>Adds a callback unless the list already holds it.</summary>
	public static EventDelegate Add(List<EventDelegate> list, Callback callback)
	{
		return Add(list, new EventDelegate(callback));
	}

	/// <summary>Makes the callback the list's only delegate.</summary>
	public static void Set(List<EventDelegate> list, Callback callback)
	{
		list.Clear();
		list.Add(new EventDelegate(callback));
	}

	public static EventDelegate Add(List<EventDelegate> list, EventDelegate del)
	{
		foreach (EventDelegate d in list)
			if (d.Equals(del)) return d;
		list.Add(del);
		return del;
	}
}
