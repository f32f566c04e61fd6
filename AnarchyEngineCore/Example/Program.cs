/*
 * Chooses a screen type from the first command-line argument and runs the example game with it,
 * returning 1 with a usage message when the argument is missing or unknown.
 */
using System;
using AnarchyEngine.Core.GameScreen;

namespace AnarchyEngine.Example
{
    /// <summary>
    /// Starts the engine with one of its screens, named on the command line.
    /// </summary>
    static class Program
    {
        static int Main(string[] args)
        {
            Type screenType;
            switch (args.Length > 0 ? args[0] : "")
            {
                case "3d": screenType = typeof(clsGameScreen3DTest); break;
                case "noise": screenType = typeof(clsGameScreenNoise); break;
                // "model" with no file path falls through to the usage message.
                case "model" when args.Length > 1:
                    screenType = typeof(clsGameScreenModel);
                    // Static, so it must be set before the game runs; the screen reads it in
                    // LoadContent.
                    clsGameScreenModel.FileName = args[1];
                    break;
                default:
                    Console.Error.WriteLine("usage: Example 3d|noise|model <MilkShape ASCII or .m2 file>");
                    return 1;
            }

            using (clsExampleGame game = new clsExampleGame(screenType))
            {
                game.Run();
            }
            return 0;
        }
    }
}
