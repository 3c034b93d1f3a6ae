using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Clears the engine's and the game's static state before a test, and builds scene objects.
/// </summary>
public static class TestScene
{
	public static void Reset()
	{
		Engine.Reset();
		AudioController.Reset();
		FB.Reset();
		SetStatic(typeof(Managers), "managers", null);
		SetStatic(typeof(Managers), "isInitialized", false);
		SetStatic(typeof(PanLocManager), "_instance", null);
		((System.Collections.IList)typeof(Greensock.TweenNano).GetField("active", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null)).Clear();
	}

	/// <summary>
	/// An object with the given components under parent; each component wakes as it is added.
	/// </summary>
	public static GameObject Make(string name, Transform parent = null, params Type[] components)
	{
		var obj = new GameObject(name);
		if (parent != null)
			obj.transform.parent = parent;
		foreach (var type in components)
			obj.AddComponent(type);
		return obj;
	}

	private static void SetStatic(Type type, string field, object value)
	{
		type.GetField(field, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, value);
	}
}
