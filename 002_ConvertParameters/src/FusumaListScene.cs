using UnityEngine;

public class FusumaListScene : MonoBehaviour {

	public Transform grid;
	
	// Use this for initialization
	void Start () {
		grid = GameObject.Find("ScrollPage/Grid").transform;
		InitializeFusumaList();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void InitializeFusumaList()
	{
		
		UIGrid uiGrid = grid.GetComponent<UIGrid>();
		// Setting repositionNow and also calling Reposition lays out the grid now and again on the
		// grid's next update.
		uiGrid.repositionNow = true;
		uiGrid.Reposition();
	}
}
