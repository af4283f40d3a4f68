using System;

namespace Examples
{
    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            // With no argument the name is empty, which falls through to the usage text and exit
            // code 1.
            string name = args.Length > 0 ? args[0] : "";
            if (name == "xmlset")
            {
                XmlsetExample.Run(args.Length > 1 ? args[1] : "settings");
            }
            else if (name == "camera")
            {
                CameraExample.Start();
            }
            else if (name == "choosepage")
            {
                // int.Parse throws FormatException when the row count is not an integer.
                ChoosePageExample.Run(args.Length > 1 ? int.Parse(args[1]) : 13);
            }
            else
            {
                Console.WriteLine("usage: Examples.exe xmlset [folder] | camera | choosepage [rows]");
                return 1;
            }
            return 0;
        }
    }
}
