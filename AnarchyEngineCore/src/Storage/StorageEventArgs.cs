/*
 * Event arguments that carry a storage-device selector response, or a flag for whether to prompt
 * for a device.
 */
using System;

namespace AnarchyEngine.Core.Storage
{
    public class StorageDeviceEventArgs : EventArgs
    {
        public StorageDeviceSelectorEventResponse EventResponse
        { get; set; }
    }

    public class StorageDevicePromptEventArgs : EventArgs
    {
        public bool PromptForDevice { get; set; }
    }
}
