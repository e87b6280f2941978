// Stand-ins for the asset-store and SDK code that the scripts name: iTween (no iTween animation runs here),
// Obberel.AppLogger (an analytics SDK: it writes each event to the log) and the namespace Pathfinding (A* Pathfinding,
// named only by using directives).
using UnityEngine;

public class iTween
{
	/// <summary>Stops the object's iTween animations: none run here.</summary>
	public static void Stop(GameObject target) { }
}

namespace Obberel
{
	public static class AppLogger
	{
		public static void init(string appKey, string platform) { Debug.Log("AppLogger init " + platform); }

		public static void onEvent(string eventName, string value) { Debug.Log("AppLogger event " + eventName + " " + value); }
	}
}

namespace Pathfinding
{
	/// <summary>Placeholder: the scripts only name this namespace in using directives.</summary>
	public static class Placeholder
	{
	}
}
