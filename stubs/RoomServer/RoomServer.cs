// Stand-in for the room (billing) server that SCNET asks on UDP 127.0.0.1:8082. It keeps no billing records: every room
// it can decrypt gets the unpaid key 00000000 (no VodKey matches it), or the key given with --paid, and the server's time.
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Des;

namespace RoomServer
{
    public static class Program
    {
        /// <summary>
        /// RoomServer KEY IV [--paid KEY8]: KEY and IV are SCNET's DES key and IV. Serves until killed.
        /// </summary>
        public static void Main(string[] args)
        {
            DesLock des = new DesLock(args[0], args[1]);
            string key = args.Length > 3 && args[2] == "--paid" ? args[3] : "00000000";
            UnicodeEncoding unicode = new UnicodeEncoding();
            using (UdpClient server = new UdpClient(new IPEndPoint(IPAddress.Loopback, 8082)))
            {
                Console.WriteLine("room server on 127.0.0.1:8082, answering " + key);
                while (true)
                {
                    IPEndPoint room = null;
                    // The request: 30 random characters, the room's address, a one-digit request code.
                    string request = des.DecryptDES(unicode.GetString(server.Receive(ref room)));
                    if (request.Length < 32)
                    {
                        Console.WriteLine("undecryptable request from " + room + " ignored");
                        continue;
                    }
                    string address = request.Substring(30, request.Length - 31);
                    byte[] answer = unicode.GetBytes(des.EncryptDES(address + key + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")));
                    server.Send(answer, answer.Length, room);
                    Console.WriteLine("room " + address + " (code " + request.Substring(request.Length - 1) + ") answered " + key);
                }
            }
        }
    }
}
