// Stand-in for the Facebook SDK's callback delivery: a hidden object kept across scenes runs each
// queued callback in its Update, on the frame after the call that queued it.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook
{
    internal class FacebookCallbacks : MonoBehaviour
    {
        private static readonly Queue<KeyValuePair<int, Action>> mQueue = new Queue<KeyValuePair<int, Action>>();
        private static FacebookCallbacks mInstance;

        public static void Post(Action callback)
        {
            if (mInstance == null)
            {
                GameObject go = new GameObject("FacebookCallbacks");
                DontDestroyOnLoad(go);
                mInstance = go.AddComponent<FacebookCallbacks>();
            }
            mQueue.Enqueue(new KeyValuePair<int, Action>(Time.frameCount, callback));
        }

        // One callback at a time leaves the queue before it runs, so one that throws does not
        // lose the others.
        void Update()
        {
            while (mQueue.Count > 0 && mQueue.Peek().Key < Time.frameCount)
            {
                mQueue.Dequeue().Value();
            }
        }
    }
}
