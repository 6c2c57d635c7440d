using System;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The engine stand-in is static: every test runs in this one collection, on an engine reset
/// before it.
/// </summary>
[Collection("Engine")]
public abstract class EngineTest
{
	protected EngineTest()
	{
		Host.Echo = false;
		Host.Reset();
	}

	/// <summary>The ids of the achievements reported so far.</summary>
	protected static string[] Achievements()
	{
		string[] ids = null;
		Social.LoadAchievements(a => ids = a.Select(x => x.id).ToArray());
		return ids;
	}

	/// <summary>An object built as a scene holds it: fields set before it wakes.</summary>
	protected static T Make<T>(string name, Action<T> setup = null) where T : Component
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		T component = go.AddComponent<T>();
		setup?.Invoke(component);
		go.SetActive(true);
		return component;
	}
}
