/*
 * Keeps the first instance alive across scene loads and destroys any later copy, so Instance
 * refers to that first object.
 */
using UnityEngine;

/// <summary>
/// シーンが切り替わっても破棄されないオブジェクト
/// </summary>
public class CommonPermanent : MonoBehaviour 
{
	static CommonPermanent _instance;
	public static CommonPermanent Instance { get { return _instance; } }

	void Awake()
	{
		if(_instance == null)
		{
			_instance = this;
			DontDestroyOnLoad(this.gameObject);
		}
		else
		{
			Destroy(this.gameObject);
		}
	}

	void Start () {
	
	}
	
	void Update () {
	
	}
}
