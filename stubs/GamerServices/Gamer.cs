// Stands in for XNA 3.1's Microsoft.Xna.Framework.GamerServices.Gamer. Gamer.SignedInGamers
// holds one local gamer, signed in on PlayerIndex.One, whose gamertag is the OS user name.
namespace Microsoft.Xna.Framework.GamerServices
{
    public abstract class Gamer
    {
        private static readonly SignedInGamerCollection signedInGamers = new SignedInGamerCollection(new SignedInGamer[]
        {
            new SignedInGamer(System.Environment.UserName, PlayerIndex.One, new GamerPrivileges(true)),
        });

        private readonly string gamertag;

        protected Gamer(string gamertag)
        {
            this.gamertag = gamertag;
        }

        public string Gamertag
        {
            get { return gamertag; }
        }

        public static SignedInGamerCollection SignedInGamers
        {
            get { return signedInGamers; }
        }
    }
}
