namespace AnarchyEngine.Core.Storage
{
    /// <summary>
    /// What the storage device manager does after a selector was cancelled or a device was lost:
    /// nothing, or ask the player for a device again.
    /// </summary>
    public enum StorageDeviceSelectorEventResponse
    {
        None,
        Prompt,
    }
}
