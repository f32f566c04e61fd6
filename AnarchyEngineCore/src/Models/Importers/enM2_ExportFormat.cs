namespace AnarchyEngine.Core.Models.Importers
{
    /// <summary>
    /// The formats clsM2.Export can write.
    /// </summary>
    public enum enM2_ExportFormat
    {
        MilkShapeAscii,
    }
}
