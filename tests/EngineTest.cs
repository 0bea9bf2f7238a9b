using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is global, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from a fresh engine and builds its objects as a level holds them.
public abstract class EngineTest
{
	protected EngineTest()
	{
		Engine.Reset();
		KongregateAPI.username = "Guest";
	}

	protected static void Load(Action build)
	{
		Engine.Levels["test"] = build;
		Engine.Load("test");
	}

	protected static GameObject Make(string name, string tag = "Untagged", Transform parent = null)
	{
		var g = new GameObject(name) { tag = tag };
		g.transform.parent = parent;
		return g;
	}

	protected static T Add<T>(string name, string tag = "Untagged", Transform parent = null) where T : Component =>
		Make(name, tag, parent).AddComponent<T>();

	// A bug's body as a level holds it: a rigidbody, a box and its animation.
	protected static MonoBehaviour Bug(Type ai, string name, string tag)
	{
		var bug = (MonoBehaviour)Make(name, tag).AddComponent(ai);
		bug.gameObject.AddComponent<Rigidbody>();
		bug.gameObject.AddComponent<BoxCollider>();
		bug.gameObject.AddComponent<Animation>();
		return bug;
	}

	protected static bool Shows(string text) => Engine.Gui.Any(g => g.Text == text);
}
