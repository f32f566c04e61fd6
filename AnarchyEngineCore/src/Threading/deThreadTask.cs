namespace AnarchyEngine.Core.Threading
{
    /// <summary>
    /// The task that a thread worker runs on its own thread.
    /// </summary>
    public delegate void deThreadTask();
}
