namespace AnarchyEngine.Core.Models
{
    /// <summary>
    /// Marks the engine's clsModel.
    /// </summary>
    public interface iModel
    {
    }
}
