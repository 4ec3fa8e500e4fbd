using UnityEngine;

/// <summary>
/// おばさんの種類.
/// </summary>
public class ObasanData
{
	// おばさんID. セーブデータに数値で保存されるので変えないこと.
	public enum ObasanID
	{
		None = 0,
		Basic = 1,
	}
}
