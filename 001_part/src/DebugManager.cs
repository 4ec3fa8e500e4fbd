/*
 * Holds fixed build switches; all three checks return false, turning off every Debug wrapper's
 * output.
 */
using UnityEngine;

public class DebugManager
{
		public const string GARoot = "/";

		//デバッグビルドならtrueを返す
		public static bool IsDebug ()
		{
				return false;
		}
		//sandboxならtrueを返す
		public static bool IsSandbox ()
		{
				return false;
		}

		//Debugのログを出力を出すかどうかを返す
		public static bool IsLogOutput ()
		{
				return false;
		}
}
