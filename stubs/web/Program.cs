// Stand-in for the vendor's web servers the desktop manager asks, reached as its HTTP proxy: start
// it, then run the programs with http_proxy=http://127.0.0.1:<port>/ (Mono's WebClient and
// HttpWebRequest then send every request here, whatever the host). It answers by path, as the
// callers read the answers:
//   /app/active.php (activation, 020 UserActivation): always a refusal, "Failed:" and a text;
//   /fileroot/app/update/latest_version (version server, 009 PCUpdater): the version given with
//     --version, the program's own version by default;
//   /app/check_driver.php (USB driver look-up, 009 DeviceUtil and UCWelcome): an empty answer, no
//     driver needed or known;
//   /app/ticket.php (feedback page, 009 DeviceService.Feedback, which opens it in a browser): a
//     page that says the ticket was taken.
// Anything else, and a CONNECT for an https address (013 FileOPert.LogToServer's upload), is
// refused; the callers' own catch takes that.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace WebStandIn
{
    static class Program
    {
        private const string Refusal = "Failed: The activation server refused this account.";

        private static string latestVersion = "V2.1.1.11";

        static int Main(string[] args)
        {
            int port = 8888;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--port")
                {
                    port = int.Parse(args[i + 1]);
                }
                else if (args[i] == "--version")
                {
                    latestVersion = args[i + 1];
                }
            }
            if (args.Length % 2 != 0 || args.Where((a, i) => i % 2 == 0).Any(a => a != "--port" && a != "--version"))
            {
                Console.Error.WriteLine("usage: mono Web.exe [--port 8888] [--version V2.1.1.11]");
                Console.Error.WriteLine("  --port     the loopback port to listen on (the programs' http_proxy)");
                Console.Error.WriteLine("  --version  the latest version the version server answers");
                return 2;
            }
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("vendor web servers on http://127.0.0.1:{0}/, latest version {1}; activation always refused", port, latestVersion);
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                ThreadPool.QueueUserWorkItem(_ => Serve(client));
            }
        }

        /// <summary>Reads one request (line, headers, body by Content-Length), answers it and closes.</summary>
        private static void Serve(TcpClient client)
        {
            using (client)
            {
                try
                {
                    client.ReceiveTimeout = 10000;
                    NetworkStream stream = client.GetStream();
                    string[] request = ReadLine(stream).Split(' ');
                    if (request[0] == "")
                    {
                        return;
                    }
                    int length = 0;
                    string header;
                    while ((header = ReadLine(stream)) != "")
                    {
                        if (header.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase))
                        {
                            length = int.Parse(header.Substring(15).Trim());
                        }
                    }
                    byte[] body = new byte[length];
                    for (int read = 0; read < length;)
                    {
                        int n = stream.Read(body, read, length - read);
                        if (n <= 0)
                        {
                            break;
                        }
                        read += n;
                    }
                    string method = request[0], target = request.Length > 1 ? request[1] : "/";
                    int status;
                    string type, text;
                    Answer(method, target, out status, out type, out text);
                    Console.WriteLine("{0} {1} -> {2} {3}", method, target, status, text.Length > 60 ? text.Substring(0, 60) + "..." : text);
                    byte[] content = Encoding.UTF8.GetBytes(text);
                    byte[] head = Encoding.ASCII.GetBytes(string.Format("HTTP/1.1 {0} {1}\r\nContent-Type: {2}\r\nContent-Length: {3}\r\nConnection: close\r\n\r\n",
                        status, status == 200 ? "OK" : "Not Here", type, content.Length));
                    stream.Write(head.Concat(content).ToArray(), 0, head.Length + content.Length);
                }
                catch (Exception e)
                {
                    Console.WriteLine("request failed: " + e.Message);
                }
            }
        }

        private static void Answer(string method, string target, out int status, out string type, out string text)
        {
            status = 200;
            type = "text/plain";
            // A proxy gets the whole address (http://host/path?query); a direct request the path.
            string path = target;
            if (path.StartsWith("http://"))
            {
                int slash = path.IndexOf('/', 7);
                path = slash < 0 ? "/" : path.Substring(slash);
            }
            int query = path.IndexOf('?');
            if (query >= 0)
            {
                path = path.Substring(0, query);
            }
            if (method == "CONNECT")
            {
                status = 502;
                text = "No https here.";
            }
            else if (path == "/app/active.php")
            {
                text = Refusal;
            }
            else if (path == "/fileroot/app/update/latest_version")
            {
                text = latestVersion;
            }
            else if (path == "/app/check_driver.php")
            {
                text = "";
            }
            else if (path == "/app/ticket.php")
            {
                type = "text/html";
                text = "<html><body><h1>Feedback</h1><p>Your ticket was taken.</p></body></html>";
            }
            else
            {
                status = 404;
                text = "Not here.";
            }
        }

        private static string ReadLine(Stream stream)
        {
            StringBuilder line = new StringBuilder();
            int b;
            while ((b = stream.ReadByte()) >= 0 && b != '\n')
            {
                if (b != '\r')
                {
                    line.Append((char)b);
                }
            }
            return line.ToString();
        }
    }
}
