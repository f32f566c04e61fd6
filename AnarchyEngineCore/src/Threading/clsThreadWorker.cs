/*
 * Runs the subscribers of the evThreadTask event on a background thread: Initialise stores an ID
 * and a wait handle, Start launches the thread and Stop joins it.
 */
using System;
using System.Threading;

namespace AnarchyEngine.Core.Threading
{
    public class clsThreadWorker
    {
        protected String workerID;
        protected WaitHandle waitHandle;
        protected Thread objThread;

        public event deThreadTask evThreadTask;

        public String WorkerID { get { return this.workerID; } }

        public void Initialise(String workerID, WaitHandle waitHandle)
        {
            this.workerID = workerID;
            this.waitHandle = waitHandle;            
        }

        /// <summary>
        /// Each call creates a new thread running PerformTask once; Stop only waits for the most
        /// recent one.
        /// </summary>
        public void Start()
        {
            objThread = new Thread(PerformTask);
            objThread.Start();
        }

        /// <summary>
        /// If Start has never been called, Stop returns at once; otherwise it blocks until the most
        /// recent thread's PerformTask returns.
        /// </summary>
        public void Stop()
        {
            if (objThread != null)
                objThread.Join();
        }

        /// <summary>
        /// This runs on the worker thread, so subscribers execute there and not on the caller's
        /// thread, and with no subscribers it does nothing.
        /// </summary>
        public virtual void PerformTask()
        {
            if (evThreadTask != null)
                evThreadTask();
        }        
    }
}
