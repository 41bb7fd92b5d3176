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
		mTarget = call.Target as MonoBehaviour;
		mMethodName = call.Method.Name;
	}

	void execute()
	{
		// A behaviour's callback or named method does nothing once the behaviour has been destroyed.
		if (mCallback != null)
		{
			if (mTarget != null || !(mCallback.Target is MonoBehaviour)) mCallback();
			return;
		}
		if (mTarget == null) return;
		for (Type t = mTarget.GetType(); t != null; t = t.BaseType)
		{
			MethodInfo m = t.GetMethod(mMethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
			if (m == null) continue;
			m.Invoke(mTarget, null);
			return;
		}
		Debug.LogError("Could not find method '" + mMethodName + "' on " + mTarget.GetType());
	}

	/// <summary>Two delegates are the same when they call the same method of the same object.</summary>
	public override bool Equals(object obj)
	{
		EventDelegate other = obj as EventDelegate;
		if (other == null) return false;
		if (mCallback != null && !(mCallback.Target is MonoBehaviour)) return mCallback.Equals(other.mCallback);
		return ReferenceEquals(mTarget, other.mTarget) && mMethodName == other.mMethodName;
	}

	public override int GetHashCode() { return mMethodName.GetHashCode(); }

	/// <summary>Runs each delegate of the list in turn; the list may change while it runs.</summary>
	public static void Execute(List<EventDelegate> list)
	{
		for (int i = 0; i < list.Count; i++) list[i].execute();
	}

	/// <summary>Adds a callback unless the list already holds it.</summary>
	public static void Add(List<EventDelegate> list, Callback callback)
	{
		Add(list, new EventDelegate(callback));
	}

	public static void Add(List<EventDelegate> list, EventDelegate del)
	{
		if (!list.Contains(del)) list.Add(del);
	}
}
