using System;
using System.IO;
using System.Windows.Forms;
using GARVEVAN;
using MySqlConnector;

namespace GARVEVAN.Tests
{
    /// <summary>
    /// Sets up what the start builds before its jobs run, behind the licence check: the settings,
    /// the run folder, the player, the song state and the song reader over MariaDB
    /// (scripts/start-mariadb.sh).
    /// </summary>
    public static class Terminal
    {
        /// <summary>The test database: garvevan, or GARVEVAN_TEST_DB where several runs share one server.</summary>
        public static readonly string Database = Environment.GetEnvironmentVariable("GARVEVAN_TEST_DB") ?? "garvevan";
        public static readonly string Connection = "Provider=MSDASQL;Server=127.0.0.1;Database=" + Database + ";User ID=ktv;Password=ktv";

        /// <summary>Runs SQL straight on the test database, to lay rows of a test's own.</summary>
        public static void Sql(params string[] statements)
        {
            using (MySqlConnection connection = new MySqlConnection("Server=127.0.0.1;Database=" + Database + ";User ID=ktv;Password=ktv"))
            {
                connection.Open();
                foreach (string statement in statements)
                {
                    using (MySqlCommand command = new MySqlCommand(statement, connection))
                    {
                        command.ExecuteNonQuery();
                    }
                }
            }
        }

        /// <summary>
        /// Runs act while a WinForms timer on this thread closes each modal form (a MessageBox)
        /// it opens; returns the caption of the last one closed.
        /// </summary>
        public static string ClosingModals(Action act)
        {
            string caption = null;
            Timer closer = new Timer { Interval = 100 };
            closer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms)
                {
                    if (form.Modal)
                    {
                        caption = form.Text;
                        form.Close();
                        return;
                    }
                }
            };
            closer.Start();
            try
            {
                act();
            }
            finally
            {
                closer.Stop();
            }
            return caption;
        }

        /// <summary>The shipped settings' values, set as LoadXml sets them.</summary>
        public static Xmlset Settings()
        {
            Xmlset set = new Xmlset
            {
                TitleText = "GARVEVAN", issqlace = "0", PassWord = "1234", volue = 50, MinVol = 0, MaxVol = 100,
                ExitSys = "8888", RetSys = "9999", OsdSetting = "1", isly = "0", ShowLyrics = "0", savechoosesong = "false",
                mode = "0", isck = "0", isgg = "1", PrimaryIp = "127.0.0.1", SecondaryIp = "127.0.0.1", SongShowCount = 7,
                MouseHide = "1", PubPalyMode = 0, ISRepeat = 1, ScreenWidth = 1600, ScreenHight = 900, UseAndroid = "false",
                SampleRate = 44100, JsEnabled = "false"
            };
            return set;
        }

        /// <summary>
        /// A new run folder with the player's key files, the statics the jobs read, a loaded song
        /// state, the player and a song reader over MariaDB. Returns the run folder.
        /// </summary>
        public static string Load(Xmlset set, string songFolder = null)
        {
            string run = Path.Combine(Path.GetTempPath(), "garvevan-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(run);
            File.WriteAllText(Path.Combine(run, "mp1.jwl"), "key");
            File.WriteAllText(Path.Combine(run, "ly1.jyy"), "key");
            if (songFolder != null)
            {
                set.PathGroup.Add(songFolder);
            }
            PriviRa.set = set;
            PriviRa.RunPath = run;
            PriviRa.ScreenWidthBL = 1;
            PriviRa.ScreenHeightBL = 1;
            PriviRa.ShowNextImg = false;
            PriviRa.ISFullScreen = false;
            PriviRa.ShowChooseSong = -1;
            PriviRa.Play = new VodPlay();
            PriviRa.SongState = new SongStatu();
            PriviRa.SongState.Load();
            PriviRa.SongData = new SongRead(Connection, int.Parse(set.issqlace), set.SongShowCount);
            PriviRa.Play.Load(0, 0);
            return run;
        }
    }
}
