// Stand-in for the AR SDK's tracking: the tracker manager, the object tracker with its data sets,
// the data set loaded from its XML, and the state manager that knows the targets those loads bound.
using System.Collections.Generic;
using System.IO;
using System.Xml;
using UnityEngine;

namespace Vuforia
{
    public static class QCARUnity
    {
        public enum StorageType
        {
            STORAGE_ABSOLUTE
        }
    }

    /// <summary>Holds the object tracker and the state manager; a new AR camera starts afresh.</summary>
    public class TrackerManager
    {
        private static TrackerManager sInstance = new TrackerManager();

        private readonly ObjectTracker mObjectTracker = new ObjectTracker();
        private readonly StateManager mStateManager = new StateManager();

        public static TrackerManager Instance
        {
            get { return sInstance; }
        }

        public T GetTracker<T>() where T : Tracker
        {
            return mObjectTracker as T;
        }

        public StateManager GetStateManager()
        {
            return mStateManager;
        }

        /// <summary>Drops trackers, data sets and targets (the AR camera went away).</summary>
        internal static void Reset()
        {
            sInstance = new TrackerManager();
        }
    }

    public abstract class Tracker
    {
        public bool IsActive { get; private set; }

        public bool Start()
        {
            IsActive = true;
            Debug.Log("Object tracker start");
            return true;
        }

        /// <summary>Stopping the tracker loses every target it was tracking.</summary>
        public void Stop()
        {
            IsActive = false;
            Debug.Log("Object tracker stop");
            TrackerManager.Instance.GetStateManager().LoseAll();
        }
    }

    public class ObjectTracker : Tracker
    {
        private readonly List<DataSet> mDataSets = new List<DataSet>();

        public DataSet CreateDataSet()
        {
            DataSet dataSet = new DataSet();
            mDataSets.Add(dataSet);
            return dataSet;
        }

        public bool ActivateDataSet(DataSet dataSet)
        {
            if (dataSet == null || !mDataSets.Contains(dataSet))
            {
                Debug.Log("Data set activation failed: unknown data set");
                return false;
            }
            dataSet.IsActive = true;
            Debug.Log("Data set active " + Path.GetFileName(dataSet.Path));
            return true;
        }

        public bool DeactivateDataSet(DataSet dataSet)
        {
            if (dataSet == null || !dataSet.IsActive)
            {
                return false;
            }
            dataSet.IsActive = false;
            Debug.Log("Data set inactive " + Path.GetFileName(dataSet.Path));
            return true;
        }

        /// <summary>The data sets created so far, read when enumerated.</summary>
        public IEnumerable<DataSet> GetDataSets()
        {
            foreach (DataSet dataSet in mDataSets)
            {
                yield return dataSet;
            }
        }
    }

    /// <summary>
    /// A data set: Load reads its XML, whose ImageTarget elements name the targets, and binds each to an
    /// unbound scene target of that name or to a new "New Game Object" with an image target behaviour.
    /// </summary>
    public class DataSet
    {
        private readonly List<Trackable> mTrackables = new List<Trackable>();

        internal DataSet()
        {
        }

        public string Path { get; private set; }

        internal bool IsActive { get; set; }

        public static bool Exists(string path, QCARUnity.StorageType storageType)
        {
            return File.Exists(Resolve(path, storageType));
        }

        public bool Load(string path, QCARUnity.StorageType storageType)
        {
            Path = path;
            string file = Resolve(path, storageType);
            if (!File.Exists(file))
            {
                return false;
            }
            XmlDocument xml = new XmlDocument();
            xml.Load(file);
            StateManager stateManager = TrackerManager.Instance.GetStateManager();
            foreach (XmlElement element in xml.GetElementsByTagName("ImageTarget"))
            {
                string name = element.GetAttribute("name");
                TrackableBehaviour behaviour = FindUnboundSceneTarget(name);
                if (behaviour == null)
                {
                    GameObject target = new GameObject("New Game Object");
                    behaviour = BehaviourComponentFactory.Instance.AddImageTargetBehaviour(target);
                    if (behaviour == null)
                    {
                        Debug.Log("No behaviour component factory to make target " + name);
                        Object.Destroy(target);
                        continue;
                    }
                    behaviour.TrackableName = name;
                }
                Trackable trackable = new Trackable(this);
                behaviour.Trackable = trackable;
                mTrackables.Add(trackable);
                stateManager.Register(behaviour);
            }
            return true;
        }

        public bool Contains(Trackable trackable)
        {
            return trackable != null && mTrackables.Contains(trackable);
        }

        private static TrackableBehaviour FindUnboundSceneTarget(string name)
        {
            foreach (TrackableBehaviour behaviour in (TrackableBehaviour[])Object.FindObjectsOfType(typeof(TrackableBehaviour)))
            {
                if (behaviour.Trackable == null && behaviour.TrackableName == name)
                {
                    return behaviour;
                }
            }
            return null;
        }

        // The app loads its data sets by absolute path, plain or as a file:// URL.
        private static string Resolve(string path, QCARUnity.StorageType storageType)
        {
            return path.StartsWith("file://") ? path.Substring(7) : path;
        }
    }

    /// <summary>Knows the targets that data set loads bound.</summary>
    public class StateManager
    {
        private readonly List<TrackableBehaviour> mBehaviours = new List<TrackableBehaviour>();

        internal StateManager()
        {
        }

        /// <summary>The bound targets still in the scene.</summary>
        public IEnumerable<TrackableBehaviour> GetTrackableBehaviours()
        {
            mBehaviours.RemoveAll(b => b == null);
            return mBehaviours.ToArray();
        }

        internal void Register(TrackableBehaviour behaviour)
        {
            if (!mBehaviours.Contains(behaviour))
            {
                mBehaviours.Add(behaviour);
            }
        }

        /// <summary>Bound targets and the scene's own targets.</summary>
        internal List<TrackableBehaviour> AllTargets()
        {
            List<TrackableBehaviour> all = new List<TrackableBehaviour>(GetTrackableBehaviours());
            foreach (TrackableBehaviour behaviour in (TrackableBehaviour[])Object.FindObjectsOfType(typeof(TrackableBehaviour)))
            {
                if (!all.Contains(behaviour))
                {
                    all.Add(behaviour);
                }
            }
            return all;
        }

        /// <summary>Nothing is seen any more: every enabled target goes to NOT_FOUND.</summary>
        internal void LoseAll()
        {
            foreach (TrackableBehaviour behaviour in AllTargets())
            {
                if (behaviour.CurrentStatus != TrackableBehaviour.Status.NOT_FOUND
                    && behaviour.CurrentStatus != TrackableBehaviour.Status.UNKNOWN)
                {
                    behaviour.OnTrackerUpdate(TrackableBehaviour.Status.NOT_FOUND);
                }
            }
        }
    }
}
