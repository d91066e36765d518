/*
 * Rate-limits collect feedback: one Vibration.Vibrate(20) call, then further calls are ignored
 * until a coroutine reopens the gate 0.1 seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    private bool vibrationAllowed = true;
    public void VibrateOnCollect()
    {
        if (vibrationAllowed)
        {
            vibrationAllowed = false;
            Vibration.Vibrate( 20 );
            StartCoroutine(EnableVibration());
        }
    }

    private IEnumerator EnableVibration()
    {
        yield return new WaitForSeconds(0.1f);
        vibrationAllowed = true;
    }
}
