using System.IO.Ports;

namespace GARVEVAN
{
    /// <summary>
    /// Serial link to the room's amplifier and lighting box. The port opens on construction, and
    /// Send writes one command as text.
    /// </summary>
    public class ClassCK
    {
        private SerialPort port;
        public ClassCK(string portName, int baudRate)
        {
            port = new SerialPort(portName, baudRate);
            port.Open();
        }
        public void Send(string command)
        {
            port.Write(command);
        }
    }
}
