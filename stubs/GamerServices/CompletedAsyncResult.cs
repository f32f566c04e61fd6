// The IAsyncResult that the Guide stand-in returns: every guide operation here is finished
// before its Begin method returns.
using System;
using System.Threading;

namespace Microsoft.Xna.Framework.GamerServices
{
    internal sealed class CompletedAsyncResult : IAsyncResult
    {
        private readonly object state;
        private readonly object value;
        private ManualResetEvent waitHandle;

        public CompletedAsyncResult(object state, object value)
        {
            this.state = state;
            this.value = value;
        }

        public object Value
        {
            get { return value; }
        }

        public object AsyncState
        {
            get { return state; }
        }

        public WaitHandle AsyncWaitHandle
        {
            get
            {
                if (waitHandle == null)
                    waitHandle = new ManualResetEvent(true);
                return waitHandle;
            }
        }

        public bool CompletedSynchronously
        {
            get { return true; }
        }

        public bool IsCompleted
        {
            get { return true; }
        }
    }
}
