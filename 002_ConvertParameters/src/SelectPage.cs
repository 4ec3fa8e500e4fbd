/*
 * A page-select button: Initialize stores the target page, and a click makes the scene's
 * BookSceneGUI redisplay the selection and turn to that page.
 */
using UnityEngine;

public class SelectPage : MonoBehaviour
{
	public int targetPage;

	public BookSceneGUI bookSceneGUI;

	private void Start()
	{
		this.bookSceneGUI = GameObject.Find("BookSceneGUI").GetComponent<BookSceneGUI>();
	}

	private void Update()
	{
	}

	public void Initialize(int targetPage)
	{
		this.targetPage = targetPage;
	}

	public void OnClickBtnSelectPage()
	{
		this.bookSceneGUI.RedisplaySelectPage(this.targetPage);
		this.bookSceneGUI.TurnPage(this.targetPage, true);
	}
}
