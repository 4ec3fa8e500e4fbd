using UnityEngine;

public class HiddenItemBehaviour : MonoBehaviour {

	/// <summary>
	/// Starts true in Awake; only outside calls to SetIsHiddenItem change it.
	/// </summary>
	public bool isHiddenItem;	//もう生成されないならtrue/されるかもならfalse

	private void Awake(){
		isHiddenItem = true;
	}

	
	// Use this for initialization
	private void Start () {
	
	}
	
	// Update is called once per frame
	private void Update () {
	
	}

	public void SetIsHiddenItem(bool isHidden) {
		isHiddenItem = isHidden;
	}
}
