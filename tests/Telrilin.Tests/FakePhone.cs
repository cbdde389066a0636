using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace Telrilin.Tests
{
    /// <summary>
    /// A listener on the phone's Wi-Fi command port that answers one connection with a script.
    /// </summary>
    public sealed class FakePhone : IDisposable
    {
        private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 12062);

        public FakePhone()
        {
            listener.Start();
        }

        public Task Answer(Action<Socket> script)
        {
            return Task.Run(() =>
            {
                using (Socket socket = listener.AcceptSocket())
                {
                    script(socket);
                }
            });
        }

        public static string Read(Socket socket)
        {
            byte[] buffer = new byte[65536];
            return Encoding.UTF8.GetString(buffer, 0, socket.Receive(buffer));
        }

        public static byte[] ReadBytes(Socket socket, long count)
        {
            MemoryStream bytes = new MemoryStream();
            byte[] buffer = new byte[8192];
            while (bytes.Length < count)
            {
                bytes.Write(buffer, 0, socket.Receive(buffer));
            }
            return bytes.ToArray();
        }

        public static void Send(Socket socket, string text)
        {
            socket.Send(Encoding.UTF8.GetBytes(text));
        }

        public void Dispose()
        {
            listener.Stop();
        }
    }
}
