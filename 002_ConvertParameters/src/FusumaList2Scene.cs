/*
 * Finds the ScrollPage/Grid transform when the scene starts and immediately makes its UIGrid lay
 * out its children again.
 */
using UnityEngine;

public class FusumaList2Scene : MonoBehaviour {
	
	//Transform
	public Transform grid;

	void Start ()
	{
		//オブジェクトのキャッシュを取得
		grid = GameObject.Find("ScrollPage/Grid").transform;

		//2周目グリッドのリポジション
		InitializeFusumaList ();
	}

	void Update ()
	{

	}

	public void InitializeFusumaList () 
	{
		UIGrid uiGrid = grid.GetComponent<UIGrid>();
		uiGrid.repositionNow = true;
		uiGrid.Reposition();
	}
}
