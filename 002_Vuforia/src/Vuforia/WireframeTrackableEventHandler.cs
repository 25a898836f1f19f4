/*
 * Shows or hides everything under the object as its target appears or disappears. Start finds the
 * TrackableBehaviour on the same object and registers this component as its handler. From then on,
 * every status change calls OnTrackableStateChanged, which treats DETECTED and TRACKED as found
 * and any other status as lost. Found enables, and lost disables, every Renderer, Collider and
 * WireframeBehaviour in the children, then logs the target's name.
 */
using UnityEngine;

namespace Vuforia {
    /// <summary>
    /// A custom handler that implements the ITrackableEventHandler interface.
    /// </summary>
    public class WireframeTrackableEventHandler : MonoBehaviour,
                                          ITrackableEventHandler
    {
		#region PRIVATE_MEMBER_VARIABLES

		/// <summary>
		/// Set once in Start; it stays null when the object has no TrackableBehaviour, and in that
		/// case no status changes ever arrive.
		/// </summary>
		private TrackableBehaviour mTrackableBehaviour;

		#endregion // PRIVATE_MEMBER_VARIABLES



	public WireframeTrackableEventHandler()
	{
	}

	#region UNTIY_MONOBEHAVIOUR_METHODS

	void Start()
	{
	    mTrackableBehaviour = GetComponent<TrackableBehaviour>();
	    if (mTrackableBehaviour)
	    {
	        mTrackableBehaviour.RegisterTrackableEventHandler(this);
	    }
	}

	#endregion // UNTIY_MONOBEHAVIOUR_METHODS



	#region PUBLIC_METHODS

	/// <summary>
	/// Implementation of the ITrackableEventHandler function called when the
	/// tracking state changes.
	/// </summary>
	public void OnTrackableStateChanged(
					TrackableBehaviour.Status previousStatus,
					TrackableBehaviour.Status newStatus)
	{
	    // Every status other than these two counts as lost, so the content is hidden whenever the
	    // target is neither detected nor tracked.
	    if (newStatus == TrackableBehaviour.Status.DETECTED ||
	        newStatus == TrackableBehaviour.Status.TRACKED)
	    {
	        OnTrackingFound();
	    }
	    else
	    {
	        OnTrackingLost();
	    }
	}

	#endregion // PUBLIC_METHODS



	#region PRIVATE_METHODS


	private void OnTrackingFound()
	{
	    // Passing true also finds components on inactive child objects, so their enabled flags are
	    // switched too.
	    Renderer[] rendererComponents = GetComponentsInChildren<Renderer>(true);
	    Collider[] colliderComponents = GetComponentsInChildren<Collider>(true);
            WireframeBehaviour[] wireframeComponents = GetComponentsInChildren<WireframeBehaviour>(true);

	    // Enable rendering:
	    foreach(var component in rendererComponents)
	    {
	        component.enabled = true;
	    }

	    // Enable colliders:
	    foreach(var component in colliderComponents)
	    {
	        component.enabled = true;
	    }

	    //Enable wireframe
            foreach (var component in wireframeComponents)
            {
                component.enabled = true;
            }
            Debug.Log("Trackable " + mTrackableBehaviour.TrackableName + " found");
	}


	private void OnTrackingLost()
	{
	    Renderer[] rendererComponents = GetComponentsInChildren<Renderer>(true);
	    Collider[] colliderComponents = GetComponentsInChildren<Collider>(true);
            WireframeBehaviour[] wireframeComponents = GetComponentsInChildren<WireframeBehaviour>(true);

	    // Disable rendering:
	    foreach (var component in rendererComponents)
	    {
	        component.enabled = false;
	    }

	    // Disable colliders:
	    foreach(var component in colliderComponents)
	    {
	        component.enabled = false;
	    }

	    // Disable wireframe
            foreach (var component in wireframeComponents)
            {
                component.enabled = false;
            }

            Debug.Log("Trackable " + mTrackableBehaviour.TrackableName + " lost");
	}



	#endregion // PRIVATE_METHODS
    }
}
