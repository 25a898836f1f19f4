/*
 * Shows or hides a tracked target's child content as Vuforia reports its tracking state, and
 * publishes that state through static flags. Start registers the instance with the
 * TrackableBehaviour on the same object. Vuforia then calls OnTrackableStateChanged, which sets
 * the flags and turns every child Renderer and Collider on or off.
 */
using UnityEngine;
using Vuforia;

public class CustomTrackableEventHandler : MonoBehaviour, ITrackableEventHandler {
    /// <summary>
    /// This field is static, so every instance shares it and whichever target reported last sets
    /// it: 1 while found and 0 when lost.
    /// </summary>
    public static int status =0;
    public bool isTracked =false;
    private TrackableBehaviour mTrackableBehaviour;
    public static int statusani =0;

    void Start() {
        mTrackableBehaviour = GetComponent<TrackableBehaviour>();
        // Without a TrackableBehaviour no events ever arrive, and the child content keeps whatever
        // enabled state it started with.
        if (mTrackableBehaviour) {
            mTrackableBehaviour.RegisterTrackableEventHandler(this);
        }
    }

    public void OnTrackableStateChanged(
                                        TrackableBehaviour.Status previousStatus,
                                        TrackableBehaviour.Status newStatus) {
        if (newStatus == TrackableBehaviour.Status.DETECTED ||
            newStatus == TrackableBehaviour.Status.TRACKED ||
            newStatus == TrackableBehaviour.Status.EXTENDED_TRACKED) {
			status =1;
			isTracked =true;
            OnTrackingFound();
        } else {
			status =0;
			isTracked =false;
			statusani=0;
            OnTrackingLost();
        }
    }
    private void OnTrackingFound() {
		// The true argument includes inactive children, so content under disabled objects is
		// switched as well.
		Renderer[] rendererComponents = GetComponentsInChildren<Renderer>(true);
		Collider[] colliderComponents = GetComponentsInChildren<Collider>(true);
        foreach (Renderer component in rendererComponents) {
            component.enabled = true;
        }
        foreach (Collider component in colliderComponents) {
            component.enabled = true;
        }
        Debug.Log("Trackable " + mTrackableBehaviour.TrackableName + " found");
    }
    private void OnTrackingLost() {
		Renderer[] rendererComponents = GetComponentsInChildren<Renderer>(true);
		Collider[] colliderComponents = GetComponentsInChildren<Collider>(true);
        foreach (Renderer component in rendererComponents) {
            component.enabled = false;
        }
        foreach (Collider component in colliderComponents) {
            component.enabled = false;
        }
        Debug.Log("Trackable " + mTrackableBehaviour.TrackableName + " lost");
    }
}
