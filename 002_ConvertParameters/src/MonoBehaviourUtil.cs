/*
 * Shows or hides a behaviour's GameObject, doing nothing when the behaviour is null or the state
 * already matches.
 */
using UnityEngine;

public class MonoBehaviourUtil
{
    public MonoBehaviourUtil()
    {
    }

    public static void ChangeActive(ref MonoBehaviour behaviour, bool isActive)
    {
        if( (behaviour != null) && ( behaviour.gameObject.active != isActive ) )
        {
            behaviour.gameObject.active = isActive;
        }
    }
}
