// Stand-in for UnityEngine (runtime services): Time on the host's frame clock, Debug (the log is standard error), Screen, Application
// (save folder and quit through EngineHost, the editor's platform) and JsonUtility (public fields, via System.Text.Json).
using System;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine
{
	public static class Time
	{
		/// <summary>The host's frame step times timeScale (EngineHost.Step sets it).</summary>
		public static float deltaTime { get; internal set; }

		public static float timeScale { get; set; } = 1;
	}

	/// <summary>Log and LogError both write to standard error.</summary>
	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }

		public static void LogError(object message) { Console.Error.WriteLine(message); }
	}

	public static class Screen
	{
		public static int height { get { return 1080; } }
	}

	public enum RuntimePlatform
	{
		OSXEditor = 0,
		IPhonePlayer = 8,
		Android = 11,
	}

	public static class Application
	{
		/// <summary>The editor's: the scripts then read the mouse, which the host drives.</summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.OSXEditor; } }

		public static string persistentDataPath { get { return EngineHost.PersistentDataPath; } }

		/// <summary>Asks the host to end (EngineHost.QuitRequested).</summary>
		public static void Quit() { EngineHost.QuitRequested = true; }
	}

	/// <summary>JSON of an object's public instance fields (not its properties), as Unity's serializer writes them.</summary>
	public static class JsonUtility
	{
		static readonly JsonSerializerOptions options = new JsonSerializerOptions
		{
			IncludeFields = true,
			TypeInfoResolver = new DefaultJsonTypeInfoResolver
			{
				Modifiers =
				{
					info =>
					{
						if (info.Kind != JsonTypeInfoKind.Object) return;
						for (int i = info.Properties.Count - 1; i >= 0; i--)
						{
							if (!(info.Properties[i].AttributeProvider is FieldInfo)) info.Properties.RemoveAt(i);
						}
					}
				}
			}
		};

		public static string ToJson(object obj) { return JsonSerializer.Serialize(obj, obj.GetType(), options); }

		public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, options); }
	}
}
