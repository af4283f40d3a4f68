using System;
using System.IO;
using ToolEdit;

namespace Examples
{
    /// <summary>
    /// The settings editor's round trip: load config.xml from the folder, change the volume, write it
    /// back, load it again. A folder without config.xml gets a small one first.
    /// </summary>
    public static class XmlsetExample
    {
        public static void Run(string folder)
        {
            Directory.CreateDirectory(folder);
            // Xmlset reads and writes config.xml in the working folder.
            Environment.CurrentDirectory = Path.GetFullPath(folder);
            if (!File.Exists("config.xml"))
            {
                // One element a line, as WriteXML writes it: LoadXml skips an element that follows
                // another on the same line.
                File.WriteAllLines("config.xml", new string[] { "<config>", "  <path>D:\\songs\\</path>", "  <set>",
                    "    <TT>Room 8</TT>", "    <volue>50</volue>", "    <PassWord>1234</PassWord>",
                    "    <SampleRate>22050</SampleRate>", "    <logo>true</logo>", "  </set>", "</config>" });
            }
            Console.WriteLine("config.xml in " + Environment.CurrentDirectory + ":");
            Console.WriteLine(File.ReadAllText("config.xml"));

            Xmlset set = new Xmlset();
            set.LoadXml();
            Print("loaded", set);

            set.volue += 10;
            set.WriteXML();
            Console.WriteLine("volue set to " + set.volue + " and written back:");
            Console.WriteLine(File.ReadAllText("config.xml"));

            Xmlset again = new Xmlset();
            again.LoadXml();
            Print("loaded again", again);
        }

        private static void Print(string what, Xmlset set)
        {
            Console.WriteLine(what + ": paths=" + string.Join(";", (string[])set.PathGroup.ToArray(typeof(string))) +
                " TT=" + set.TT + " volue=" + set.volue + " PassWord=" + (set.PassWord ?? "(none)") +
                " SampleRate=" + set.SampleRate + " RegSn=" + (set.RegSn ?? "(none)") + " pctype=" + set.pctype);
        }
    }
}
