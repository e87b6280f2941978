// Stand-in for UnityEngine (assets): Resources.Load returns the prefabs that the host registered (EngineHost.RegisterPrefab)
// and blank placeholders for art and sound (no image or sound file exists here).
using System;

namespace UnityEngine
{
	public static class Resources
	{
		/// <summary>The registered prefab (an asset GameObject: not in the scene, no lifecycle), or null.</summary>
		public static Object Load(string path) { return EngineHost.LoadPrefab(path); }

		/// <summary>A GameObject type loads the prefab; any other asset type (Sprite, AudioClip...) gets a blank placeholder named after the path.</summary>
		public static Object Load(string path, Type systemTypeInstance)
		{
			if (systemTypeInstance == typeof(GameObject) || systemTypeInstance == typeof(Object)) return Load(path);
			Object asset = (Object)Activator.CreateInstance(systemTypeInstance, true);
			asset.name = path.Substring(path.LastIndexOf('/') + 1);
			return asset;
		}
	}

	/// <summary>A blank placeholder picture of a fixed size, 200 x 200.</summary>
	public class Sprite : Object
	{
		public Rect rect { get { return new Rect(0, 0, 200, 200); } }
	}

	/// <summary>A silent placeholder sound.</summary>
	public class AudioClip : Object
	{
	}
}
