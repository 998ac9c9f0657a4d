/*
 * Starts the game with a trial flag that is set only when the first command-line argument is
 * "trial" in any letter case, and disposes the game once Run returns.
 */
using System;

namespace GameEngine2D
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main(string[] args)
        {
            bool isTrial = false;
            if (args != null && args.Length > 0 && args[0].ToLower() == "trial")
            {
                isTrial = true;
            }
            using (Game1 game = new Game1(isTrial))
            {
                game.Run();
            }
        }
    }
}
