// Stands in for XNA 3.1's Microsoft.Xna.Framework.GamerServices.GamerServicesComponent, which
// pumped Xbox LIVE services each frame. There are none here; the component does nothing.
namespace Microsoft.Xna.Framework.GamerServices
{
    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game game)
            : base(game)
        {
        }
    }
}
