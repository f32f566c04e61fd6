// Stands in for XNA 3.1's Microsoft.Xna.Framework.GamerServices.GamerPrivileges: what a signed-in
// gamer may do. Only AllowPurchaseContent is asked for.
namespace Microsoft.Xna.Framework.GamerServices
{
    public sealed class GamerPrivileges
    {
        private readonly bool allowPurchaseContent;

        internal GamerPrivileges(bool allowPurchaseContent)
        {
            this.allowPurchaseContent = allowPurchaseContent;
        }

        public bool AllowPurchaseContent
        {
            get { return allowPurchaseContent; }
        }
    }
}
