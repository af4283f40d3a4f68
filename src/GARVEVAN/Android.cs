/*
 * Runs a TCP server that lets one phone remote-control the karaoke player. ReceiveMessages accepts
 * a connection, runs a file handshake, starts a ReceiveMsg thread for it and pushes the current
 * song list. ReceiveMsg decodes each read through RecvMsg into game.ControlTxt, and
 * Accepinformation turns such a command string into playback, volume, list-edit or shutdown calls.
 * Replies go out through Senddata, which only writes to newsocket[0]. The socket array and
 * LinkAndroid are shared between the accept thread and the receive threads.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Net;
using System.Net.Sockets;

namespace GARVEVAN
{
    public class Android
    {
        #region 变量申明
        public Socket socket;//主要是这玩意儿 全局网络连接
        /// <summary>
        /// Five slots are allocated, but because NumSocket stays 0 only the first one ever holds a
        /// phone.
        /// </summary>
        public Socket[] newsocket;
        /// <summary>
        /// Never assigned, so it stays 0 and every slot access goes to newsocket[0]; a new phone
        /// replaces the old one instead of taking another slot.
        /// </summary>
        private int NumSocket;
        /// <summary>
        /// ReceiveMsg's read buffer. It is reallocated as a zero-filled array before every read, so
        /// bytes left from a longer earlier message cannot survive into the next one.
        /// </summary>
        private byte[] bytes;
        private UnicodeEncoding byteU;
        private EndPoint remoteEndPoint;
        public string ServerIp;
        /// <summary>
        /// Set true once a phone finishes the handshake, and set false when a handshake fails or
        /// the linked phone's receive thread ends.
        /// </summary>
        public bool LinkAndroid;
        /// <summary>
        /// Keeps the accept loop in ReceiveMessages running. It is checked once per pass, after
        /// Accept returns or throws, so clearing it stops the loop only after the next connection
        /// attempt.
        /// </summary>
        public bool start;
        private IPAddress serverAddress;
        private PriviRa game;
        #endregion

        #region 构造函数
        public Android(PriviRa game)
        {
            newsocket = new Socket[5];
            byteU = new UnicodeEncoding();
            LinkAndroid = false;

            // Resolved once here. ReceiveMessages binds to this address, so the listener uses
            // whatever GetServerIP picked.
            serverAddress = GetServerIP();
            ServerIp = serverAddress.ToString();
            start = true;
            this.game = game;
        }
        #endregion

        #region 获取IP地址
        public IPAddress GetServerIP()
        {
            try
            {
                // Takes the first address the local host name resolves to. Any exception falls
                // back to loopback, where only a client on the same machine could connect.
                return Dns.GetHostByName(Dns.GetHostName()).AddressList[0];
            }
            catch
            {
                return IPAddress.Parse("127.0.0.1");
            }
        }
        #endregion

        #region 读取数据
        private string RecvMsg(byte[] bytes)  //接收文件服务器发过来的数据
        {
            string resault;
            //服务器每次向客户端发送一次数据，关闭一次连接，所以每次连接都直接剔除后面缓冲字节
            try
            {
                resault = System.Text.Encoding.UTF8.GetString(bytes);//接受数据
                // The unused tail of the zero-filled 1024-byte buffer decodes to NUL characters.
                // For example, a 3-byte "V50" leaves 1021 NULs, which this strips.
                resault = resault.TrimEnd(new char[] { '\0' });
                // Removes a fixed marker text wherever it appears, then any surrounding
                // whitespace.
                resault = resault.Replace("即新子自动上传", "").Trim();
            }
            catch
            {
                resault = "";
            }
            return resault;
        }
        #endregion

        #region 接受数据
        /// <summary>
        /// Dispatches one command: exact-match words first, then by first letter with the rest
        /// parsed as an integer. A parse error inside a branch is swallowed and that command is
        /// ignored.
        /// </summary>
        public void Accepinformation(string str)
        {
            if (str == "") return;

            try
            {
                if (str == "展开")
                {
                    // The same command does different things depending on whether the player is in
                    // full screen.
                    if (PriviRa.ISFullScreen)
                    {
                        PriviRa.SongData.RunCutSong();
                    }
                    else
                    {
                        PriviRa.ShowNextImg = true;
                    }
                }
                else if (str == "上一首")
                {
                    game.ControlVedio(4);//闭合
                }
                else if (str == "下一首")
                {
                    game.ControlVedio(2);//闭合
                }
                else if (str == "重唱")
                {
                    game.ControlVedio(3);//闭合
                }
                else if (str == "关机")
                {
                    Win32.DoExitWin(Win32.ExitShutdown);
                }
                else if (str.Substring(0, 1) == "V") //当前音量操作声明
                {
                    try
                    {
                        // For example, "V50" sets both the displayed and the playback volume to
                        // 50. Non-numeric text throws and is ignored.
                        int vol = int.Parse(str.Substring(1, str.Length - 1));
                        PriviRa.SongState.ShowVOL = vol;
                        PriviRa.Play.playvol(vol);
                    }
                    catch { }
                }
                else if (str.Substring(0, 1) == "R")  //置顶声明
                {
                    try
                    {
                        // Every list-edit branch clears IsupdateSongList before it touches the
                        // chosen-song table.
                        PriviRa.IsupdateSongList = false;
                        int i = int.Parse(str.Substring(1, str.Length - 1));
                        // "R5" calls ChooseEdit(5, 1, 0). The D and C branches both call
                        // ChooseEdit(i, i - 1, 0), so "D5" passes 5 and 4.
                        PriviRa.SongData.ChooseEdit(i, 1, 0);
                    }
                    catch { }
                }
                else if (str.Substring(0, 1) == "D")
                {
                    try
                    {
                        PriviRa.IsupdateSongList = false;
                        int i = int.Parse(str.Substring(1, str.Length - 1));
                        PriviRa.SongData.ChooseEdit(i, i - 1, 0);
                    }
                    catch { }
                }
                else if (str.Substring(0, 1) == "C")
                {
                    try
                    {
                        PriviRa.IsupdateSongList = false;
                        int i = int.Parse(str.Substring(1, str.Length - 1));
                        PriviRa.SongData.ChooseEdit(i, i - 1, 0);
                    }
                    catch { }
                }
                else if (str.Substring(0, 1) == "B")
                {
                    try
                    {
                        PriviRa.IsupdateSongList = false;
                        int i = int.Parse(str.Substring(1, str.Length - 1));
                        // B passes -1 and 1 where D and C pass a neighbouring index and 0.
                        PriviRa.SongData.ChooseEdit(i, -1, 1);
                    }
                    catch { }
                }
                else if (str.Substring(0, 1) == "A")//点歌声明
                {
                    try
                    {
                        PriviRa.IsupdateSongList = false;
                        str = str.Remove(0, 1);
                        DataRow Dr = PriviRa.SongData.ChooseSongTable.NewRow();
                        // Each of the ten columns starts with two discarded characters and ends at
                        // the next comma; the next pass removes that comma and one more character.
                        // For example, after the A, "12abc,3def" yields "abc" and then "def". If
                        // the text runs out before ten columns, Remove throws, and the row is
                        // never added.
                        for (int i = 0; i < 10; i++)
                        {
                            str = str.Remove(0, 2);
                            int j = str.IndexOf(",");
                            if (j != -1)
                            {
                                Dr[i] = str.Substring(0, j);
                            }
                            else
                            {
                                // With no comma left, the rest of the text becomes the column, and
                                // j = 0 leaves it in place; this is the expected case for the
                                // tenth column.
                                Dr[i] = str;
                                j = 0;
                            }
                            str = str.Remove(0, j);
                        }
                        PriviRa.SongData.ChooseSongTable.Rows.Add(Dr);
                    }
                    catch { }
                }
                else if (str == "插入")     //插人到下一首首播
                {
                    PriviRa.Play.KS(1);
                }
                else if (str == "追加")     //追加到歌曲列表的最下边
                {
                    PriviRa.Play.KS(2);
                }
            }
            catch { }
            // Reached on every path except the early return for an empty string, and it clears the
            // text that ReceiveMsg stored.
            game.ControlTxt = "";
        }
        #endregion

        #region 发送已点歌曲列表
        public void sendChooseSongInformation()
        {
            try
            {
                string str;
                string sPlay = "Stop";
                
                if (PriviRa.SongState.Play == true)
                {
                    sPlay = "Play";
                }
                else
                {
                    sPlay = "Stop";
                }
                // The header is "IDSend", the track, Play or Stop, and the volume padded to two
                // digits. For example, track 3, playing, volume 7 gives "IDSend3Play07"; a volume
                // of 100 stays three digits.
                str = "IDSend" + PriviRa.SongState.ShowaTack.ToString() + sPlay + PriviRa.SongState.ShowVOL.ToString().PadLeft(2, '0');
                // Each row then adds its ten columns, each after a comma, matching the ten columns
                // the A command reads.
                foreach (DataRow Dr in PriviRa.SongData.ChooseSongTable.Rows)
                {
                    for (int i = 0; i < 10; i++)
                    {
                        str += ",";
                        str += Dr[i].ToString();
                    }
                }
                Senddata(str);
            }
            catch { }
        }
        #endregion

        #region 发送数据
        public void Senddata(string str)
        {
            try
            {
               // Nothing is sent when no phone is linked. Send errors are swallowed, so callers
               // never learn that a message was lost.
               if (newsocket[0] != null)
               {
                    str += ";;;";
                    newsocket[0].Send(Encoding.UTF8.GetBytes(str));
                }
            }
            catch { }
        }
        #endregion

        #region 网络接收函数
        /// <summary>
        /// Runs on its own thread for each accepted phone, until the phone closes, a read fails, or
        /// the slot is empty at start.
        /// </summary>
        public void ReceiveMsg()
        {
            // The phone this thread was started for; a phone linked later has a thread of its own.
            Socket client = newsocket[NumSocket];
            while (true)
            {
                if (client == null) break;
                try
                {
                    bytes = new byte[1024];
                    // 0 bytes: the phone hung up.
                    if (client.Receive(bytes) == 0) throw new SocketException();
                    // A message longer than 1024 bytes arrives as several reads, and each read
                    // overwrites ControlTxt separately.
                    game.ControlTxt = RecvMsg(bytes);
                }
                catch
                {
                    client.Close();
                    // Only the linked phone's end unlinks; one that was replaced leaves the link.
                    if (newsocket[NumSocket] == client)
                    {
                        newsocket[NumSocket] = null;
                        LinkAndroid = false;
                    }
                    break;
                }
  
            }
        }

        public void ReceiveMessages1()
        {
            while (true)
            {

            }

        }

        public void ReceiveMessages()
        {
           
            // Listens on TCP port 8800 at the address chosen in the constructor. Bind sits outside
            // the try, so a bind failure ends this method with an exception.
            IPEndPoint localip = new IPEndPoint(serverAddress, 8800);
            socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp); //配置套点字信息2
            byte[] buffer = new byte[8192];
            socket.Bind(localip); //邦定
            while (start)
            {
                Socket client = null;
                try
                {
                    socket.Listen(5);
                    client = socket.Accept();
                    // A new phone takes the link over: the one before is hung up, which ends its
                    // receive thread.
                    if (newsocket[NumSocket] != null) newsocket[NumSocket].Close();
                    newsocket[NumSocket] = client;
                    string recvStr = System.Text.Encoding.UTF8.GetString(buffer);//接受数据
                    // Handshake: three files are sent, each followed by "ReSend" and a blocking
                    // wait for the phone's reply. A failure at any step jumps to the catch, and
                    // the phone is not linked.
                    newsocket[NumSocket].SendFile("ID.ID");
                    newsocket[NumSocket].Send(System.Text.Encoding.UTF8.GetBytes("ReSend"));
                    newsocket[NumSocket].Receive(buffer);
                    newsocket[NumSocket].SendFile("ID2.ID2");
                    newsocket[NumSocket].Send(System.Text.Encoding.UTF8.GetBytes("ReSend"));
                    newsocket[NumSocket].Receive(buffer);
                    newsocket[NumSocket].SendFile("ID3.ID3");
                    newsocket[NumSocket].Send(System.Text.Encoding.UTF8.GetBytes("ReSend"));
                    newsocket[NumSocket].Receive(buffer);
                    // The receive thread reads newsocket[NumSocket] when it starts, and it is
                    // started before LinkAndroid is set.
                    new System.Threading.Thread(ReceiveMsg).Start();
                    LinkAndroid = true;
                    // Pushes the current state and list at once, so the phone starts in sync.
                    sendChooseSongInformation();
                }
                catch 
                {
                    // A phone that fails the link exchange is hung up.
                    if (client != null) client.Close();
                    LinkAndroid = false;
                }
            }
        }
        #endregion
    }
}
