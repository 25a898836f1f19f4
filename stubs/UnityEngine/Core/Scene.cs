// Part of the engine stand-in: the live objects, the lifecycle driver, the destroy queue and the scene
// manager (scenes are built by builders the player registers with Host.RegisterScene).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Drives the lifecycle from the frame loop: behaviours are awoken when their object becomes
    /// active, Start comes before their first per-frame message, Invoke entries run once due, and
    /// Destroy takes effect in the queued step. Unlike the engine's scene assets, a scene is a
    /// builder delegate registered by name and index. Loading one destroys at once every root
    /// object not marked DontDestroyOnLoad, sending OnDestroy to awoken behaviours. It then runs
    /// the builder; if the builder throws, the exception is printed and the objects created so far
    /// remain.
    /// </summary>
    internal static class Scene
    {
        internal sealed class InvokeEntry
        {
            internal readonly string MethodName;
            internal readonly float Due;

            internal InvokeEntry(string methodName, float due)
            {
                MethodName = methodName;
                Due = due;
            }
        }

        private sealed class SceneInfo
        {
            internal string Name;
            internal int BuildIndex;
            internal Action Build;
        }

        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<Coroutine> Coroutines = new List<Coroutine>();
        private static readonly List<KeyValuePair<Object, float>> s_DestroyQueue = new List<KeyValuePair<Object, float>>();
        private static readonly List<SceneInfo> s_Scenes = new List<SceneInfo>();
        private static SceneInfo s_Pending;

        internal static string CurrentName = "";
        internal static int CurrentIndex = -1;

        internal static void Register(string name, int buildIndex, Action build)
        {
            s_Scenes.RemoveAll(s => s.Name == name);
            s_Scenes.Add(new SceneInfo { Name = name, BuildIndex = buildIndex, Build = build });
        }

        private static SceneInfo Lookup(string name)
        {
            return s_Scenes.Find(s => s.Name == name);
        }

        private static SceneInfo Lookup(int index)
        {
            return index < 0 ? null : s_Scenes.Find(s => s.BuildIndex == index);
        }

        internal static void RequestLoad(string name)
        {
            Request(Lookup(name), "'" + name + "'");
        }

        internal static void RequestLoad(int index)
        {
            Request(Lookup(index), "index " + index);
        }

        private static void Request(SceneInfo info, string what)
        {
            if (info == null)
            {
                Host.Print("Level " + what + " couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            s_Pending = info;
        }

        internal static void LoadNow(string nameOrIndex)
        {
            int index;
            SceneInfo info = int.TryParse(nameOrIndex, out index) ? Lookup(index) : Lookup(nameOrIndex);
            if (info == null)
            {
                throw new ArgumentException("No scene registered as " + nameOrIndex);
            }
            Load(info);
        }

        // Step 6 of the frame: switches to the scene that LoadLevel asked for.
        internal static void LoadPending()
        {
            SceneInfo info = s_Pending;
            s_Pending = null;
            if (info != null)
            {
                Load(info);
            }
        }

        private static void Load(SceneInfo info)
        {
            foreach (GameObject go in Objects.ToArray())
            {
                if (!go.m_Destroyed && go.transform.parent == null && !go.m_DontDestroyOnLoad)
                {
                    DestroyNow(go);
                }
            }
            Host.Print("scene " + info.Name);
            CurrentName = info.Name;
            CurrentIndex = info.BuildIndex;
            try
            {
                info.Build();
            }
            catch (Exception e)
            {
                Host.PrintException(e);
            }
        }

        // Every live MonoBehaviour of the scene, in creation order (a snapshot).
        internal static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in Objects.ToArray())
            {
                if (go.m_Destroyed)
                {
                    continue;
                }
                foreach (Component c in go.m_Components)
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb != null && !mb.m_Destroyed)
                    {
                        list.Add(mb);
                    }
                }
            }
            return list;
        }

        private static bool Runs(MonoBehaviour mb)
        {
            return !mb.m_Destroyed && mb.m_Awoken && mb.enabled && mb.m_GameObject.activeInHierarchy;
        }

        // Sends a message to every active, enabled behaviour (Update, OnGUI, OnApplicationPause, ...).
        internal static void Broadcast(string message, params object[] args)
        {
            foreach (MonoBehaviour mb in Behaviours())
            {
                if (Runs(mb))
                {
                    Messages.Send(mb, message, args);
                }
            }
        }

        internal static void StartNew()
        {
            foreach (MonoBehaviour mb in Behaviours())
            {
                if (!mb.m_Started && Runs(mb))
                {
                    mb.m_Started = true;
                    Messages.Send(mb, "Start");
                }
            }
        }

        // Sends a per-frame message (Update, OnGUI) to the running behaviours that have started.
        internal static void SendToStarted(string message)
        {
            foreach (MonoBehaviour mb in Behaviours())
            {
                if (mb.m_Started && Runs(mb))
                {
                    Messages.Send(mb, message);
                }
            }
        }

        internal static void RunInvokes()
        {
            foreach (MonoBehaviour mb in Behaviours())
            {
                if (mb.m_Destroyed || !mb.m_GameObject.activeInHierarchy)
                {
                    continue;
                }
                foreach (InvokeEntry e in mb.m_Invokes.ToArray())
                {
                    if (e.Due > Time.time + Time.c_Epsilon || !mb.m_Invokes.Contains(e))
                    {
                        continue;
                    }
                    mb.m_Invokes.Remove(e);
                    Messages.Call(mb, e.MethodName);
                }
            }
        }

        internal static void Awaken(MonoBehaviour mb)
        {
            if (!mb.m_Awoken)
            {
                mb.m_Awoken = true;
                Messages.Send(mb, "Awake");
            }
        }

        // Runs Awake on a subtree that became active, or stops the coroutines of one that became inactive.
        internal static void ActivationChanged(GameObject go, bool nowActive)
        {
            if (!go.m_InScene || go.m_Destroyed)
            {
                return;
            }
            foreach (Component c in go.m_Components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || mb.m_Destroyed)
                {
                    continue;
                }
                if (nowActive)
                {
                    Awaken(mb);
                }
                else
                {
                    mb.StopAllCoroutines();
                }
            }
            foreach (Transform child in go.transform.m_Children.ToArray())
            {
                if (child.gameObject.m_ActiveSelf)
                {
                    ActivationChanged(child.gameObject, nowActive);
                }
            }
        }

        internal static void TakeOutOfScene(GameObject go)
        {
            go.m_InScene = false;
            Objects.Remove(go);
            foreach (Transform child in go.transform.m_Children)
            {
                TakeOutOfScene(child.gameObject);
            }
        }

        internal static void QueueDestroy(Object obj, float due)
        {
            s_DestroyQueue.Add(new KeyValuePair<Object, float>(obj, due));
        }

        // Step 5 of the frame: destroys what Destroy queued and is due.
        internal static void ProcessDestroyQueue()
        {
            foreach (KeyValuePair<Object, float> e in s_DestroyQueue.ToArray())
            {
                if (e.Value <= Time.time + Time.c_Epsilon)
                {
                    s_DestroyQueue.Remove(e);
                    if (!e.Key.m_Destroyed)
                    {
                        DestroyNow(e.Key);
                    }
                }
            }
        }

        internal static void DestroyNow(Object obj)
        {
            GameObject go = obj as GameObject;
            if (go != null)
            {
                DestroyTree(go);
                Transform parent = go.transform.parent;
                if (parent != null)
                {
                    parent.m_Children.Remove(go.transform);
                }
                return;
            }
            Component c = obj as Component;
            if (c is Transform)
            {
                Host.Print("Can't destroy Transform component of '" + c.name + "'.");
                return;
            }
            if (c != null && c.m_GameObject != null)
            {
                EndBehaviour(c);
                c.m_GameObject.m_Components.Remove(c);
                return;
            }
            obj.m_Destroyed = true;
        }

        private static void DestroyTree(GameObject go)
        {
            foreach (Component c in go.m_Components.ToArray())
            {
                EndBehaviour(c);
            }
            foreach (Transform child in go.transform.m_Children.ToArray())
            {
                DestroyTree(child.gameObject);
            }
            go.m_Destroyed = true;
            Objects.Remove(go);
        }

        private static void EndBehaviour(Component c)
        {
            if (c.m_Destroyed)
            {
                return;
            }
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null && mb.m_GameObject.m_InScene)
            {
                if (mb.m_Awoken)
                {
                    Messages.Send(mb, "OnDestroy");
                }
                mb.StopAllCoroutines();
                mb.CancelInvoke();
            }
            c.m_Destroyed = true;
        }
    }
}
