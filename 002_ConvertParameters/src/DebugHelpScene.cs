/*
 * Debug-only sound-effect tester. It steps an index through the AudioManager.SE enum, plays the
 * selected effect and nudges its pitch. The index and pitch are kept in AppDataManager and read
 * back on every OnGUI call, so they last across frames.
 */
using UnityEngine;

public class DebugHelpScene : MonoBehaviour
{
	// Use this for initialization
    void Awake()
    {
        if (DebugManager.IsDebug() == false)
        {
            enabled = false;
            return;
        }
    }

	void Start ()
    {
	}
	
	// Update is called once per frame
	void Update ()
    {
	}

    void OnGUI()
    {
        if (DebugManager.IsDebug () == false)
        {
            return;
        }

        float height = 240.0f;
        float width = 120.0f;
        float baseX = 15.0f;
        float baseY = 15.0f;

        float x = 30.0f + baseX;
        float y = 200.0f + baseY;
        // y gets baseY a second time, so the first row starts at 200 + 15 + 15 = 230.
        y += baseY;

        int nSE = AppDataManager.GetDebugSE();
        float fPitch = AppDataManager.GetDebugSEPitch();

        // These labels are built before any click is handled, so a button shows the values from
        // before this frame's change.
        string seStr = "+ SE(" + nSE.ToString() + ")";
        string pitchStr = "Pitch(" + fPitch.ToString() + ")";
        if (GUI.Button(new Rect(x, y, width, height), seStr))
        {
            // The index only rises while it is below the last enum index. With 10 names it stops
            // at 9, and the current effect is played again either way.
            if (nSE < System.Enum.GetNames(typeof(AudioManager.SE)).Length - 1)
            {
                ++nSE;
                AppDataManager.SetDebugSE(nSE);
            }
            AudioManager.PlaySe((AudioManager.SE)nSE);
        }

        if (GUI.Button(new Rect(x + (baseX + width) * 1, y, width, height), "-"))
        {
            // The index stops at 0, and the current effect still plays.
            if (nSE > 0)
            {
                --nSE;
                AppDataManager.SetDebugSE(nSE);
            }
            AudioManager.PlaySe((AudioManager.SE)nSE);
        }

        if (GUI.Button(new Rect(x + (baseX + width) * 2, y, width, height), "playSE\n" + ((AudioManager.SE)nSE).ToString() + "\n\n" + pitchStr))
        {
            AudioManager.PlaySe((AudioManager.SE)nSE);
        }

        if (GUI.Button(new Rect(x, y + (baseY + height) * 1, width, height), "pitch +"))
        {
            // Pitch moves in steps of 0.1 with no bounds, and the changed pitch plays at once.
            fPitch += 0.1f;
            AppDataManager.SetDebugSEPitch(fPitch);
            AudioManager.PlaySePitch((AudioManager.SE)nSE, fPitch);
        }

        if (GUI.Button(new Rect(x + (baseX + width) * 1, y + (baseY + height) * 1, width, height), "pitch -"))
        {
            fPitch -= 0.1f;
            AppDataManager.SetDebugSEPitch(fPitch);
            AudioManager.PlaySePitch((AudioManager.SE)nSE, fPitch);
        }
    }
}
