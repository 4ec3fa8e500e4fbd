/*
 * Routes logging, pause and line-drawing calls to UnityEngine.Debug only when
 * DebugManager.IsLogOutput allows it, so every call here is dropped while that flag returns false.
 * Because this global Debug class hides Unity's own, each body names UnityEngine.Debug in full; a
 * bare Debug.Log inside would call itself forever.
 */
using UnityEngine;

public class Debug
{
		public static void Break ()
		{
				if (DebugManager.IsLogOutput ()) {
						UnityEngine.Debug.Break ();
				}
		}

		public static void Log (object message)
		{
				if (DebugManager.IsLogOutput ()) {
						UnityEngine.Debug.Log (message);
				}
		}

		public static void Log (object message, UnityEngine.Object context)
		{
				if (DebugManager.IsLogOutput ()) {
						UnityEngine.Debug.Log (message, context);
				}
		}

		public static void LogWarning (object message)
		{
				if (DebugManager.IsLogOutput ()) {
						UnityEngine.Debug.LogWarning (message);
				}
		}

		public static void LogWarning (object message, UnityEngine.Object context)
		{
				if (DebugManager.IsLogOutput ()) {
						UnityEngine.Debug.LogWarning (message, context);
				}
		}

		public static void LogError (object message)
		{
				if (DebugManager.IsLogOutput ()) {
						UnityEngine.Debug.LogError (message);
				}
		}

		public static void LogError (object message, UnityEngine.Object context)
		{
				if (DebugManager.IsLogOutput ()) {
						UnityEngine.Debug.LogError (message, context);
				}
		}

		/// <summary>
		/// Drawn lines show only in the Scene view and are skipped like the logs.
		/// </summary>
		public static void DrawLine (Vector3 start, Vector3 end, Color color)
		{
				if (DebugManager.IsLogOutput ()) {
						UnityEngine.Debug.DrawLine (start, end, color);
				}
		}
}
