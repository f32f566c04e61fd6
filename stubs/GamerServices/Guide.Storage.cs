// Stands in for XNA 3.1's Guide.BeginShowStorageDeviceSelector/EndShowStorageDeviceSelector.
// There is no selector dialog: the one StorageDevice of this machine (a folder, see
// Storage/StorageDevice.cs) is picked at once and the callback is called before Begin returns.
using System;
using Microsoft.Xna.Framework.Storage;

namespace Microsoft.Xna.Framework.GamerServices
{
    public static partial class Guide
    {
        public static IAsyncResult BeginShowStorageDeviceSelector(PlayerIndex player, AsyncCallback callback, object state)
        {
            CompletedAsyncResult result = new CompletedAsyncResult(state, new StorageDevice(null));
            if (callback != null)
                callback(result);
            return result;
        }

        public static StorageDevice EndShowStorageDeviceSelector(IAsyncResult result)
        {
            CompletedAsyncResult completed = result as CompletedAsyncResult;
            return completed == null ? null : completed.Value as StorageDevice;
        }
    }
}
