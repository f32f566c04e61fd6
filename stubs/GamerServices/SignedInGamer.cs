// Stands in for XNA 3.1's Microsoft.Xna.Framework.GamerServices.SignedInGamer: a gamer signed in
// on this machine, on one controller.
namespace Microsoft.Xna.Framework.GamerServices
{
    public sealed class SignedInGamer : Gamer
    {
        private readonly PlayerIndex playerIndex;
        private readonly GamerPrivileges privileges;

        internal SignedInGamer(string gamertag, PlayerIndex playerIndex, GamerPrivileges privileges)
            : base(gamertag)
        {
            this.playerIndex = playerIndex;
            this.privileges = privileges;
        }

        public PlayerIndex PlayerIndex
        {
            get { return playerIndex; }
        }

        public GamerPrivileges Privileges
        {
            get { return privileges; }
        }
    }
}
