namespace AnarchyEngine.Core.Scene
{
    /// <summary>
    /// A handler that draws its geometry into the scene while the scene's model effect is begun.
    /// </summary>
    public delegate void deRender(clsScene objScene);
}
