/*
 * Registers with the Vuforia TrackableBehaviour on this object and turns child renderers, child
 * colliders and the found sound on or off as the target is detected or lost. On detection it
 * either moves AR3DObject under the target and applies the inspector pose to its ModelTarget
 * child, or, when no object is set, opens URL. While tracked, a touch that begins on a collider
 * carrying a MapPointer opens that pointer's Url. The static status fields are shared by every
 * instance, so they hold whatever the last handler to change state wrote.
 */
using UnityEngine;
using Vuforia;

public class TrackableEventHandler : MonoBehaviour, ITrackableEventHandler
{
    public GameObject AR3DObject;
    public string URL;
    public Vector3 localPosition;
    public Vector3 localScale;
    public Quaternion localRotation;

    /// <summary>
    /// 1 after a detection and 0 after a loss, in whichever handler changed state last.
    /// </summary>
    public static int  status = 0;

    public AudioSource mFoundAudio;

    private TrackableBehaviour mTrackableBehaviour;
    /// <summary>
    /// This class only ever resets it to 0, when tracking is lost.
    /// </summary>
    public static int statusani = 0;

	public bool isTracked = false;

    private bool mHasBeenFound = false;
    private bool mLostTracking = false;
    /// <summary>
    /// Counts time since the last loss; it runs only after the target has been found at least once.
    /// </summary>
    private float mSecondsSinceLost = 0f;

    #region UNTIY_MONOBEHAVIOUR_METHODS
    void Start()
    {
        mTrackableBehaviour = GetComponent<TrackableBehaviour>();
        if (mTrackableBehaviour)
        {
            mTrackableBehaviour.RegisterTrackableEventHandler(this);
        }

        // Hides all content before the first detection. mHasBeenFound is still false at this
        // point, so the loss timer does not start.
        OnTrackingLost();
    }

    void OnDestroy()
    {
        DestroyObject(gameObject);
    }

    void Update()
    {
        if (mHasBeenFound && mLostTracking)
        {
            // The check comes before the increment, so the flag clears on the frame after the
            // total first passes 1 second, roughly 61 frames at 60 fps.
            if (mSecondsSinceLost > 1f)
            {
                mLostTracking = false;
            }
            mSecondsSinceLost += Time.deltaTime;
        }

        if (isTracked && Input.touchCount > 0)
        {
            Plane playerPlane = new Plane(transform.up, transform.position);
            foreach (Touch touch in Input.touches)
            {
                Ray ray = Camera.main.ScreenPointToRay(touch.position);
                float hitdist = 0.0f;
                playerPlane.Raycast(ray, out hitdist);
                // Only touches that have just begun are tested, with a ray from the main camera of
                // up to 1000 units.
                if (touch.phase == TouchPhase.Began)
                {
                    RaycastHit hit;
                    hit = new RaycastHit();
                    if (Physics.Raycast(ray, out hit, 1000))
                    {
                        MapPointer mp = hit.collider.gameObject.GetComponent<MapPointer>();
                        if (mp != null)
                        {
                            Application.OpenURL(mp.Url);
                        }
                    }
                }
            }
        }
    }
    #endregion // UNTIY_MONOBEHAVIOUR_METHODS

    #region PUBLIC_METHODS
    // Implementation of the ITrackableEventHandler function called when the
    // tracking state changes.

    #region RUN_ON_WINDOWS_PHONE_&_WINDOWS_BUILDS
    public void OnTrackableStateChanged(
        TrackableBehaviour.Status previousStatus,
        TrackableBehaviour.Status newStatus)
    {
        // These three statuses count as found; any other status hides the content and resets both
        // static fields.
        if (newStatus == TrackableBehaviour.Status.DETECTED ||
            newStatus == TrackableBehaviour.Status.TRACKED ||
            newStatus == TrackableBehaviour.Status.EXTENDED_TRACKED)
        {
            status = 1;
            isTracked = true;

            OnTrackingFound();
        }
        else
        {
            status = 0;
            isTracked = false;
            statusani = 0;
            OnTrackingLost();
        }
    }
    #endregion RUN_ON_WINDOWS_PHONE_&_WINDOWS_BUILDS
    #endregion // PUBLIC_METHODS


    #region PRIVATE_METHODS

    void OnTrackingFound()
    {
        if(mFoundAudio != null)
        {
            mFoundAudio.Play();
        }

        if (AR3DObject != null)
        {
            // GetComponentInChildren also checks AR3DObject itself, so a ModelTarget on the root
            // also receives the pose.
            ModelTarget modelTarget = (ModelTarget)(AR3DObject.GetComponentInChildren(typeof(ModelTarget)));
            // SetParent keeps AR3DObject's world placement; only the ModelTarget object is given
            // the inspector's local pose.
            AR3DObject.transform.SetParent(this.gameObject.transform);
            if (modelTarget != null)
            {
                modelTarget.gameObject.transform.localPosition = localPosition;
                modelTarget.gameObject.transform.localScale = localScale;
                modelTarget.gameObject.transform.localRotation = localRotation;
            }
        }
        else if( !string.IsNullOrEmpty(URL))
        {
            // With no AR3DObject set, the URL is opened again each time the target is detected
            // again.
            Application.OpenURL(URL);
        }

        // Enable rendering:
        Renderer[] rendererComponents = GetComponentsInChildren<Renderer>();
        // The reparenting above happens first, so AR3DObject's renderers and colliders are
        // collected here too. Components on inactive children are not returned and stay as they
        // are.
        Collider[] colliderComponents = GetComponentsInChildren<Collider>();
        foreach (Renderer component in rendererComponents)
        {
            component.enabled = true;
        }

        // Enable colliders:
        foreach (Collider component in colliderComponents)
        {
            component.enabled = true;
        }

        Debug.Log("Trackable " + mTrackableBehaviour.TrackableName + " found");
        mHasBeenFound = true;
        mLostTracking = false;
    }



    void OnTrackingLost()
    {
        // Disable rendering:
        Renderer[] rendererComponents = GetComponentsInChildren<Renderer>();
        Collider[] colliderComponents = GetComponentsInChildren<Collider>();
        foreach (Renderer component in rendererComponents)
        {
            component.enabled = false;
        }

        // Disable colliders:
        foreach (Collider component in colliderComponents)
        {
            component.enabled = false;
        }

        if (mFoundAudio != null)
        {
            mFoundAudio.Stop();
        }
        Debug.Log("Trackable " + mTrackableBehaviour.TrackableName + " lost");
        // Starts the loss timer that Update advances.
        mLostTracking = true;
        mSecondsSinceLost = 0;
    }

    #endregion // PRIVATE_METHODS
}
