using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using Des;
using GARVEVAN;
using Net;
using Xunit;

namespace GARVEVAN.Tests
{
    /// <summary>The phone remote (TCP 8800), the room server link (UDP 8082) and serial control.</summary>
    public class NetTests
    {
        private static PriviRa built;
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

        // The terminal's game object, built once as the start builds it (window, shipped settings)
        // but not run; each test then lays its own state behind the licence.
        private static PriviRa Game(Xmlset set)
        {
            built = built ?? new PriviRa();
            Terminal.Load(set);
            built.ControlTxt = "";
            PriviRa.IsupdateSongList = true;
            return built;
        }

        // A queue of songs whose paths are the given names; row 0 is the song playing.
        private static void Queue(string paths)
        {
            foreach (char path in paths)
            {
                PriviRa.SongData.ChooseSongTable.Rows.Add(path.ToString(), "song" + path);
            }
        }

        private static string Paths()
        {
            string paths = "";
            foreach (DataRow row in PriviRa.SongData.ChooseSongTable.Rows)
            {
                paths += row[0];
            }
            return paths;
        }

        private static void Until(Func<bool> done, string what)
        {
            for (int i = 0; i < 500 && !done(); i++)
            {
                Thread.Sleep(10);
            }
            Assert.True(done(), what);
        }

        // A phone: reads the terminal's UTF-8 stream up to a marker, sends commands that Update
        // then hands to Accepinformation.
        private class Phone
        {
            private readonly TcpClient client = new TcpClient();
            private readonly Decoder utf8 = Encoding.UTF8.GetDecoder();
            private readonly StringBuilder inbox = new StringBuilder();
            private NetworkStream stream;

            public Phone()
            {
                for (int i = 0; i < 100 && !client.Connected; i++)
                {
                    try { client.Connect(IPAddress.Loopback, 8800); } catch (SocketException) { Thread.Sleep(50); }
                }
                stream = client.GetStream();
                stream.ReadTimeout = 5000;
            }

            // The link exchange: each data file the terminal sends, followed by ReSend, is answered.
            public void Link()
            {
                foreach (string file in new[] { "ID.ID", "ID2.ID2", "ID3.ID3" })
                {
                    Assert.Equal(File.ReadAllText(file), ReadUntil("ReSend"));
                    Send("OK");
                }
            }

            // True once the terminal has hung up: the stream ends (what it sent before is passed over).
            public bool HungUpOn()
            {
                byte[] bytes = new byte[4096];
                try
                {
                    while (stream.Read(bytes, 0, bytes.Length) > 0)
                    {
                    }
                    return true;
                }
                catch (IOException)
                {
                    return false;
                }
            }

            public string ReadUntil(string end)
            {
                byte[] bytes = new byte[4096];
                char[] chars = new char[4096];
                int at;
                while ((at = inbox.ToString().IndexOf(end)) < 0)
                {
                    int n = stream.Read(bytes, 0, bytes.Length);
                    Assert.True(n > 0, "the terminal hung up");
                    inbox.Append(chars, 0, utf8.GetChars(bytes, 0, n, chars, 0));
                }
                string text = inbox.ToString(0, at);
                inbox.Remove(0, at + end.Length);
                return text;
            }

            // Reads queue messages (IDSend + track + Play/Stop + volume, then ten fields a song)
            // until one lists the given paths; answers its header.
            public string QueueShows(string paths)
            {
                while (true)
                {
                    string[] fields = ReadUntil(";;;").Split(',');
                    string shown = "";
                    for (int i = 1; i < fields.Length; i += 10)
                    {
                        shown += fields[i];
                    }
                    if (shown == paths)
                    {
                        return fields[0];
                    }
                }
            }

            public void Send(string text)
            {
                byte[] bytes = Encoding.UTF8.GetBytes(text);
                stream.Write(bytes, 0, bytes.Length);
            }

            public void Command(Android android, string text)
            {
                Send(text);
                Until(() => built.ControlTxt == text, "the terminal did not receive " + text);
                android.Accepinformation(built.ControlTxt);
            }

            public void HangUp()
            {
                client.Close();
            }
        }

        // The job: a phone links, gets the data files and the queue, then queues, inserts,
        // reorders and deletes songs, sets the volume and pauses, and sees the queue and the
        // player change; a second phone replaces it, and hanging up unlinks.
        [Fact]
        public void PhoneControlsTheQueueAndThePlayer()
        {
            Xmlset set = Terminal.Settings();
            set.UseAndroid = "true";
            Android android = PriviRa.android = new Android(Game(set));
            // The machine's name resolves to its network address under Mono; tests use 127.0.0.1 only.
            typeof(Android).GetField("serverAddress", Private).SetValue(android, IPAddress.Loopback);
            Queue("012");
            PriviRa.SongData.PlayFileName = Path.Combine(PriviRa.RunPath, "song.mpg");
            File.WriteAllBytes(PriviRa.SongData.PlayFileName, new byte[600000]);
            Thread listener = new Thread(android.ReceiveMessages) { IsBackground = true };
            listener.Start();
            try
            {
                Phone phone = new Phone();
                phone.Link();
                string volume = PriviRa.SongState.ShowVOL.ToString().PadLeft(2, '0');
                Assert.EndsWith(volume, phone.QueueShows("012"));
                Until(() => android.LinkAndroid, "the phone is not linked");
                phone.Command(android, "重唱");

                phone.Command(android, "A, 3, song3, singer, film, type, name, language, 1, 0, 33");
                Assert.Equal("0123", Paths());
                Assert.Equal("33", PriviRa.SongData.ChooseSongTable.Rows[3][9]);
                phone.Command(android, "插入");
                phone.QueueShows("0312");
                phone.Command(android, "R3");
                phone.QueueShows("0231");
                phone.Command(android, "B2");
                Assert.Equal("021", Paths());
                phone.Command(android, "V30");
                Assert.Equal(30, PriviRa.SongState.ShowVOL);
                phone.Command(android, "下一首"); // pauses the song that 重唱 (replay) opened and played
                Assert.False(PriviRa.SongState.Play);
                phone.Command(android, "R2");
                Assert.EndsWith("Stop30", phone.QueueShows("012"));

                // A second phone takes the link over: the first is hung up and the second controls.
                Phone second = new Phone();
                second.Link();
                second.QueueShows("012");
                Assert.True(phone.HungUpOn(), "the first phone is still connected");
                second.Command(android, "R2");
                second.QueueShows("021");
                Assert.True(android.LinkAndroid);
                second.HangUp();
                Until(() => !android.LinkAndroid, "the terminal still shows the phone linked");
            }
            finally
            {
                android.start = false;
                android.socket.Close();
                PriviRa.android = null;
            }
        }

        // Phone commands on a queue of twelve, the queue panel never opened: R, D and B act on the
        // queue row named, D moving it up one; moves of the playing or the next song, rows past the
        // end, a song of fewer than ten fields and a volume without a number change nothing.
        [Theory]
        [InlineData("R10", "0a123456789b")]
        [InlineData("D3", "0132456789ab")]
        [InlineData("B11", "0123456789a")]
        [InlineData("B0", "0123456789ab")]
        [InlineData("R1", "0123456789ab")]
        [InlineData("R19", "0123456789ab")]
        [InlineData("A, 4, song4", "0123456789ab")]
        [InlineData("V", "0123456789ab")]
        public void PhoneCommandEdges(string command, string queue)
        {
            PriviRa game = Game(Terminal.Settings());
            Android android = new Android(game);
            Queue("0123456789ab");
            int volume = PriviRa.SongState.ShowVOL;
            game.ControlTxt = command;
            android.Accepinformation(game.ControlTxt);
            Assert.Equal(queue, Paths());
            Assert.Equal(volume, PriviRa.SongState.ShowVOL);
            Assert.Equal("", game.ControlTxt);
        }

        [Fact]
        public void DesRoundTripAndWrongKey()
        {
            DesLock des = new DesLock("s3828", "s3848");
            string text = des.Randstr(30) + "127.0.0.1" + "点歌0";
            Assert.Equal(text, des.DecryptDES(des.EncryptDES(text)));
            Assert.NotEqual(text, new DesLock("s4110", "s3848").DecryptDES(des.EncryptDES(text)));
            Assert.Equal("", des.DecryptDES("no DES text"));
        }

        // The room server (stubs/RoomServer) answers unpaid unless the test starts it with
        // --paid; no server at all refuses at once. The keys are the call site's, s3828/s3848.
        [Theory]
        [InlineData(null, "", 0)]
        [InlineData("", "00000000", 0)]
        [InlineData("--paid 00000001", "00000001", 1)]
        [InlineData("--paid 10000000", "10000000", 2)]
        [InlineData("--paid 20000000", "20000000", 3)]
        public void RoomServerSetsRunStation(string option, string key, int runStation)
        {
            Process server = null;
            if (option != null)
            {
                server = Process.Start(new ProcessStartInfo("mono", "RoomServer.exe s3828 s3848 " + option) { UseShellExecute = false, RedirectStandardOutput = true });
                server.StandardOutput.ReadLine();
            }
            try
            {
                SCNET scnet = new SCNET("s3828", "s3848", "127.0.0.1");
                scnet.GetLocalIP();
                Assert.True(scnet.SendKey(0));
                Thread receive = new Thread(scnet.receive) { IsBackground = true };
                receive.Start();
                Assert.True(receive.Join(10000), "no answer");
                Assert.Equal(key, scnet.RKey);
                Assert.Equal(runStation, scnet.RunStation);
            }
            finally
            {
                if (server != null)
                {
                    server.Kill();
                    server.WaitForExit();
                }
            }
        }

        [DllImport("__Internal")]
        private static extern void mono_dllmap_insert(IntPtr assembly, string dll, string func, string tdll, string tfunc);

        // CKSend writes the command of a COM table column through ClassCK to the serial port, here
        // one end of a socat pty pair; out-of-range columns and serial control off send nothing.
        [Fact]
        public void CkSendWritesTheCommandToTheSerialPort()
        {
            string dir = Path.Combine(Path.GetTempPath(), "garvevan-pty-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string port = Path.Combine(dir, "x1"), other = Path.Combine(dir, "x2");
            Process socat = Process.Start(new ProcessStartInfo("socat", "pty,raw,echo=0,link=" + port + " pty,raw,echo=0,link=" + other) { UseShellExecute = false });
            try
            {
                Until(() => File.Exists(port) && File.Exists(other), "socat made no pty pair");
                // Mono 6.8's SerialPort sets DTR on opening, which a pty refuses with ENOTTY since
                // Linux 5.13 (Mono lets only the older EINVAL pass). Its set_signal is mapped to
                // isatty, which answers 1 for a pty, as later Mono versions do.
                mono_dllmap_insert(IntPtr.Zero, "MonoPosixHelper", "set_signal", "libMonoPosixHelper.so", "isatty");
                Xmlset set = Terminal.Settings();
                set.isck = "s6172";
                PriviRa game = Game(set);
                DataTable com = new DataTable();
                com.Columns.Add("s3694");
                com.Columns.Add("s3704");
                com.Columns.Add("s6188");
                com.Columns.Add("s6368");
                com.Rows.Add(port, "9600", "AA01", "AA0F");
                PriviRa.SongData.COMTab = com;
                // As FirstLoadData opens it: port name and baud rate from row 0.
                typeof(PriviRa).GetField("serialPort", Private).SetValue(game, new ClassCK(com.Rows[0]["s3694"].ToString(), Convert.ToInt32(com.Rows[0]["s3704"])));
                StringBuilder arrived = new StringBuilder();
                FileStream end = new FileStream(other, FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 1);
                new Thread(() =>
                {
                    byte[] buffer = new byte[64];
                    int n;
                    while ((n = end.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        lock (arrived) { arrived.Append(Encoding.ASCII.GetString(buffer, 0, n)); }
                    }
                }) { IsBackground = true }.Start();

                game.CKSend(1);
                game.CKSend(16);
                game.CKSend(-1);
                set.isck = "0";
                game.CKSend(1);
                set.isck = "s6172";
                game.CKSend(15);
                Until(() => { lock (arrived) { return arrived.ToString().EndsWith("AA0F"); } }, "nothing arrived");
                Assert.Equal("AA01AA0F", arrived.ToString());
            }
            finally
            {
                socat.Kill();
                socat.WaitForExit();
            }
        }
    }
}
