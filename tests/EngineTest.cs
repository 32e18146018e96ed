using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	/// <summary>
	/// Each test starts from an empty scene; the engine stand-in is static.
	/// </summary>
	public abstract class EngineTest
	{
		protected EngineTest()
		{
			Engine.Clear();
		}

		/// <summary>
		/// A UILabel on a new child of parent, as the UI scenes hold it.
		/// </summary>
		protected static UILabel ChildLabel(GameObject parent)
		{
			GameObject child = new GameObject("label");
			child.transform.parent = parent.transform;
			return child.AddComponent<UILabel>();
		}

		protected static void Frames(int count, float dt = 1f / 30f)
		{
			for (int i = 0; i < count; ++i)
				Engine.Frame(dt);
		}
	}
}
