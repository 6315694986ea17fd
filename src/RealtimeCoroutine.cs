/*
 * Coroutine delay timed with real time since startup, so it still runs out while Time.timeScale is
 * zero.
 */
using UnityEngine;
using System.Collections;

public static class RealtimeCoroutine {
   
    public static IEnumerator WaitForSeconds(float time)
    {
        float start = Time.realtimeSinceStartup;
        while(Time.realtimeSinceStartup < start + time)
		{
            yield return null;
        }
    }
}
