/*
 * Keeps a registry of clsThreadWorker objects, each paired with an AutoResetEvent that the manager
 * creates unsignalled and hands to the worker through Initialise. Workers are found by a linear
 * scan on WorkerID. IDs are not checked for uniqueness, so every worker sharing an ID is started,
 * paused, resumed or disposed together. Pause and resume only change the handle, so a worker
 * blocks only if it waits on that handle.
 */
using System;
using System.Collections.Generic;

using AnarchyEngine;

using System.Threading;

namespace AnarchyEngine.Core.Threading
{
    public class clsThreadManager
    {
        /// <summary>
        /// Handles and workers are parallel lists; index i in one always matches index i in the
        /// other.
        /// </summary>
        private List<AutoResetEvent> myWaitHandles = new List<AutoResetEvent>();
        private List<clsThreadWorker> myThreadWorkers = new List<clsThreadWorker>();

        /// <summary>
        /// Limits CreateWorker to clsThreadWorker or its subclasses; a derived manager can narrow
        /// this.
        /// </summary>
        protected Type objType = typeof(clsThreadWorker);

        public clsThreadManager()
        {

        }

        public void CreateWorker(string workerID, Type workerType)
        {
            // Any other type is ignored silently, and nothing is added to either list.
            if (workerType == objType || workerType.IsSubclassOf(objType))
            {
                myWaitHandles.Add(new AutoResetEvent(false));
                // Activator needs a public parameterless constructor on the worker type.
                myThreadWorkers.Add((clsThreadWorker)Activator.CreateInstance(workerType));
                myThreadWorkers[myThreadWorkers.Count - 1].Initialise(workerID, myWaitHandles[myWaitHandles.Count - 1]);
            }
        }

        /// <summary>
        /// No type check is made here, and the worker object is registered exactly as passed.
        /// </summary>
        public void AddWorker(string workerID, clsThreadWorker objWorker)
        {
                myWaitHandles.Add(new AutoResetEvent(false));
                myThreadWorkers.Add(objWorker);
                objWorker.Initialise(workerID, myWaitHandles[myWaitHandles.Count - 1]);
        }

        public void StartWorker(string workerID)
        {
            // An unknown ID matches nothing, so the call does nothing.
            for (int i = 0; i < myThreadWorkers.Count; i++)
            {
                if (myThreadWorkers[i].WorkerID == workerID)
                    myThreadWorkers[i].Start();
            }
        }

        /// <summary>
        /// Unsignals the worker's handle, so a worker that waits on it stops there until
        /// ResumeWorker; the caller goes on.
        /// </summary>
        public void PauseWorker(string workerID)
        {
            for (int i = 0; i < myThreadWorkers.Count; i++)
            {
                if (myThreadWorkers[i].WorkerID == workerID)
                    myWaitHandles[i].Reset();
            }
        }

        public void ResumeWorker(string workerID)
        {
            for (int i = 0; i < myThreadWorkers.Count; i++)
            {
                // An AutoResetEvent releases one waiting thread, then unsignals itself, so a
                // worker waiting each cycle needs repeated Resume calls.
                if (myThreadWorkers[i].WorkerID == workerID)
                    myWaitHandles[i].Set();
            }
        }

        public void DisposeWorker(string workerID)
        {
            // Runs backwards, so a removal does not skip the entry after it.
            for (int i = myThreadWorkers.Count - 1; i >= 0; i--)
            {
                if (myThreadWorkers[i].WorkerID == workerID)
                {
                    // The worker is stopped before its entry is removed. Its handle is closed and
                    // removed at the same index, so the two lists stay aligned.
                    myThreadWorkers[i].Stop();
                    myThreadWorkers.RemoveAt(i);
                    myWaitHandles[i].Close();
                    myWaitHandles.RemoveAt(i);
                }
            }
        }
    }
}
