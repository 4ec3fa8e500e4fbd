/*
 * Shows the used heap against system memory in a GUIText, refreshed every updateInterval seconds.
 * It runs only in debug mode, with a GUIText attached and the profiler enabled; otherwise it
 * disables itself.
 */
using UnityEngine;

public class DebugMemory : MonoBehaviour {
	public float updateInterval = 0.5f;
	private float timeleft;
	
	void Awake()
	{
		if (DebugManager.IsDebug() == false)
		{
			if (guiText != null)
			{
				guiText.enabled = false;
				guiText.gameObject.active = false;
			}
			enabled = false;
			
			return;
		}
	}
	
	// Use this for initialization
	void Start ()
	{
		if (!guiText)
		{
			Debug.Log("DebugMemory needs a GUIText component!");
			enabled = false;
			return;
		}

		// With the profiler off, usedHeapSize gives no useful figure, so the text and the
		// component are turned off.
		if (UnityEngine.Profiler.enabled == false)
		{
			guiText.enabled = false;
			enabled = false;
			
			return;
		}

		timeleft = updateInterval;
		guiText.material.color = Color.green;
	}
	
	// Update is called once per frame
	void Update ()
	{
		timeleft -= Time.deltaTime;
		
		if (timeleft <= 0.0)
		{
            // Dividing the heap byte count by 0x100000 (1,048,576) gives megabytes, so 52,428,800
            // bytes shows as 50. The value after the slash is already in MB.
            guiText.text = Profiler.usedHeapSize / 0x100000 + " / " + SystemInfo.systemMemorySize+"MB";
            // The countdown restarts from the interval, so the text updates about twice a second
            // with the default of 0.5.
            timeleft = updateInterval;
		}
	}
}
