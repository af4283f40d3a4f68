using System;

namespace GARVEVAN
{
    static class Program
    {
        /// <summary>
        /// Starts the terminal; it runs until the game exits.
        /// </summary>
        [STAThread]
        static void Main()
        {
            new PriviRa().Run();
        }
    }
}
