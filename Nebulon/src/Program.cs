namespace Nebulon
{
    /// <summary>
    /// The main class.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main(string[] args)
        {
            using (clsNebulon game = new clsNebulon())
            {
                // Set before Run, so the loading screen type is in place before LoadContent opens
                // the first screen.
                game.LoadingScreenType = typeof(GameScreens.clsGameScreenLoading);
                game.Components.Add(new Microsoft.Xna.Framework.Input.VirtualGamePad(game));
                game.Run();
            }
        }
    }
}
