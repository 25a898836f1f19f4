/*
 * Sets camera focus from screen taps: continuous autofocus at start, a one-shot autofocus on a
 * lone tap, and back to continuous on a double tap. Update keeps tap state across frames in the
 * waiting flag and the first tap's position and time. A single tap is confirmed only once 500 ms
 * pass with no second release, so it takes effect after that delay.
 */
using UnityEngine;
using System;
using Vuforia;

public class CameraFocus : MonoBehaviour
{
    // NOTE: A double tap is close taps that are less than MAX_TAP_DISTANCE_SCREEN_SPACE appart that occur
    // in less than MAX_TAP_MILLISEC
    private const float MAX_TAP_DISTANCE_SCREEN_SPACE = 0.1f;
    private const int MAX_TAP_MILLISEC = 500;

    bool mButtonPressed = false;

    bool mWaitingForSecondTap = false;
    Vector3 mFirstTapPosition;
    DateTime mFirstTapTime;
    
    public void Start() {
        CameraDevice.Instance.SetFocusMode(CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO);
    }
    
    public void Update()
    {
        if( Input.GetMouseButtonUp(0) )
        {
            if( mWaitingForSecondTap )
            {
                // The distance limit scales with the shorter screen side: on 1080×1920 it is 1080
                // × 0.1 = 108 pixels. Vector4.Distance gets the Vector3 positions with w as 0, so
                // it measures plain screen distance.
                float shorterSide = Screen.width < Screen.height ? Screen.width : Screen.height;
                if( (DateTime.Now - mFirstTapTime) < TimeSpan.FromMilliseconds(MAX_TAP_MILLISEC) &&
                    Vector4.Distance(Input.mousePosition, mFirstTapPosition) < shorterSide * MAX_TAP_DISTANCE_SCREEN_SPACE )
                {
                    HandleDoubleTap();
                }
                else
                {   // reset
                    // A second tap that is too far away or too late becomes the new first tap and
                    // waiting continues, so a third quick tap can still complete a double tap.
                    mFirstTapPosition = Input.mousePosition;
                    mFirstTapTime = DateTime.Now;
                }
            }
            else
            {
                mWaitingForSecondTap = true;
                mFirstTapPosition = Input.mousePosition;
                mFirstTapTime = DateTime.Now;
            }
        }
        else if( mWaitingForSecondTap && 
                (DateTime.Now - mFirstTapTime) > TimeSpan.FromMilliseconds(MAX_TAP_MILLISEC) )
        {
            HandleSingleTap();
        }
    }
    
    void HandleSingleTap()
    {
        mWaitingForSecondTap = false;
        CameraDevice.Instance.SetFocusMode(CameraDevice.FocusMode.FOCUS_MODE_TRIGGERAUTO);
    }
    
    void HandleDoubleTap()
    {
        mWaitingForSecondTap = false;
        CameraDevice.Instance.SetFocusMode(CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO);
    }
}
