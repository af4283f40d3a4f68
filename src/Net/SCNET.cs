/*
 * Sends a request to a UDP server on port 8082, then reads back one reply that sets this machine's
 * clock and a permission level. GetLocalIP should run first so ClientIP is filled. SendKey builds
 * the UdpClient and endpoint that receive later reuses, so receive must follow a successful
 * SendKey. The reply, after DL.DecryptDES, is read as the client IP, then an 8-character code,
 * then a date-time text; readtime passes the date-time to the Windows SetLocalTime, and the code
 * is looked up in VodKey to set RunStation.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Net;//提供udp套接字。udpclient（udp类型的数据）
using System.Net.Sockets;
using System.Runtime.InteropServices;
using Des;//进行加密解密
namespace Net
{
    public class SCNET
    {
        private const Int32 port = 8082;
        private String ServerIP;//服务器IP
        private UdpClient udpClient;
        private IPAddress ipAddress;
        private IPEndPoint ipEndPoint;
        private Int32 num;
        private string ServerKey;
        private string ClientIP;
        private string ReturnSeverKey;
        private UnicodeEncoding encode;
	  private DesLock DL;
        public string ClientSetIP
        {
            get
            {
                return ClientIP;	
            }
        }
        public string RKey
        {
            get
            {
                return ReturnSeverKey;
            }
        }
        public void GetLocalIP()//获取本机网络适配的ip地址
        {
            try
            {
                IPAddress[] ipHost=Dns.GetHostAddresses(Dns.GetHostName());
                foreach (IPAddress ip in ipHost)
                {
                    if (ip.AddressFamily.Equals(AddressFamily.InterNetwork))
                    {
                        ClientIP = ip.ToString();
                    }
                }
            }
            catch
            {
                ClientIP = "";     
            }
        }
        public SCNET(string key1,string key2,string sip)//初始化,key1、key2为DES密钥,sip为服务器IP
        {
            DL = new DesLock(key1,key2);
            ServerIP = sip;
            // UnicodeEncoding is UTF-16, two bytes per character, so the server must decode the
            // same way.
            encode = new UnicodeEncoding();//防止用中文传输数据变成乱码
            // VodKey indexes 0, 1 and 2 map to RunStation 1, 2 and 3 in receive.
            VodKey = new String[] { "00000001", "10000000", "20000000" };
            RunStation = 0;
        }
        public bool SendKey(Int32 key)//传给服务器的数据
        {
            ipAddress = IPAddress. Parse(ServerIP);
            try
            {
                ipEndPoint= new IPEndPoint(ipAddress, port);
                udpClient = new UdpClient();
                udpClient.Connect(ipEndPoint);
                Byte[] Caddstring = encode.GetBytes(DL.EncryptDES(DL.Randstr(30) + ClientIP + key.ToString()));
                
                // Returns true once the datagram is sent; no reply is awaited here.
                udpClient.Send(Caddstring,Caddstring.Length);
                return true;
            }
            catch
            {
                return false;
            }
        }

        public void receive()//接收服务器返回的数据
        {
            ReturnSeverKey = "";
            num = 0;
            // Receive blocks until a datagram arrives; only empty datagrams advance num, allowing
            // at most 101 tries.
            while (ReturnSeverKey == "" && num<=100)
            {
                try
                {
                    Byte[] recv = udpClient.Receive(ref ipEndPoint);
                    ServerKey = encode.GetString(recv);
                    if (ServerKey.Length > 0)
                    {
                        ReturnSeverKey = DL.DecryptDES(ServerKey).Remove(0, ClientIP.Length);
                        // The clock is set before the code is checked, so it changes even when no
                        // VodKey matches; an unparsable time throws into the catch.
                        DateTime Nowtime = Convert.ToDateTime(ReturnSeverKey.Substring(8, ReturnSeverKey.Length - 8));
                        readtime(Nowtime);
                        ReturnSeverKey = ReturnSeverKey.Substring(0, 8);
                        if (ReturnSeverKey == VodKey[0])
                        { RunStation = 1; }
                        else if (ReturnSeverKey == VodKey[1])
                        { RunStation = 2; }
                        else if (ReturnSeverKey == VodKey[2])
                        { RunStation = 3; }
                        // Stops after the first non-empty reply; an unmatched code leaves
                        // RunStation unchanged.
                        break;
                    }
                    num++;
                }
                catch
                {
                    // Any failure, including a parse error or a ClientIP longer than the text,
                    // resets the level to 0.
                    RunStation = 0;
                    break;
                }
            }
        }
        #region 读取服务器时间
        /// <summary>
        /// Eight 16-bit fields in the order SetLocalTime reads them.
        /// </summary>
        public struct SystemTime
        {
            public short wYear;
            public short wMonth;
            public short wDayOfWeek;
            public short wDay;
            public short wHour;
            public short wMinute;
            public short wSecond;
            public short wMilliseconds;
        }
        
        public void readtime(DateTime nowtime)
        {
            // wDayOfWeek and wMilliseconds stay 0.
            SystemTime time;
            time=new SystemTime();       
            time.wDay = Convert.ToInt16(nowtime.Day);
            time.wHour = Convert.ToInt16(nowtime.Hour);
            time.wYear = Convert.ToInt16(nowtime.Year);
            time.wMinute = Convert.ToInt16(nowtime.Minute);
            time.wMonth = Convert.ToInt16(nowtime.Month);
            time.wSecond = Convert.ToInt16(nowtime.Second);
            SetLocalTime(ref time);
        }
        [DllImport("kernel32.dll", EntryPoint = "SetLocalTime", SetLastError = true)]
        public static extern int SetLocalTime(ref SystemTime lpSystemTime);//windows::kernel32.dll中SetLocalTime函数
        #endregion
        #region 定义全局量
        protected String[] VodKey;
        /// <summary>
        /// 0 means no level; 1 to 3 come from the matched VodKey index.
        /// </summary>
        public int RunStation;//判定登陆权限
        #endregion
    }
}
