// Stands in for XNA 3.1's Microsoft.Xna.Framework.GamerServices.MessageBoxIcon, the icon that
// Guide.BeginShowMessageBox is asked to show.
namespace Microsoft.Xna.Framework.GamerServices
{
    public enum MessageBoxIcon
    {
        None,
        Error,
        Warning,
        Alert,
    }
}
