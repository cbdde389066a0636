// Stand-in for the vendor's web servers the desktop manager asks, reached as its HTTP proxy: start
// it, then run the programs with http_proxy=http://127.0.0.1:<port>/ (Mono's WebClient and
// HttpWebRequest then send every request here, whatever the host). It answers by path, as the
// callers read the answers:
//   /app/active.php (activation, UserActivation): always a refusal, "Failed:" and a text;
//   /fileroot/app/update/latest_version (version server, PCUpdater): the version given with
//     --version, the program's own version by default;
//   /app/check_driver.php (USB driver look-up, DeviceUtil and UCWelcome): an empty answer, no
//     driver needed or known;
//   /app/ticket.php (feedback page, DeviceService.Feedback, which opens it in a browser): a
//     page that says the ticket was taken;
//   /statuses/update.xml (a tweet, TwitterForm), /api/uploadAndPost (a TwitPic photo,
//     TwitPicForm) and /photos/upload.php (a Facebook photo, FaceBookForm): asks for the account
//     by HTTP Basic sign-in and refuses an empty user name or password; keeps the tweet's text, or
//     the uploaded photo byte for byte with its caption, under posts/<service>/<account>/ (posts in
//     the working folder, or --posts), prints it and answers the address of the stored post.
// Anything else, and a CONNECT for an https address (FileOPert.LogToServer's upload), is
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

        private static string posts = "posts";

        private static int postCount;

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
                else if (args[i] == "--posts")
                {
                    posts = args[i + 1];
                }
            }
            if (args.Length % 2 != 0 || args.Where((a, i) => i % 2 == 0).Any(a => a != "--port" && a != "--version" && a != "--posts"))
            {
                Console.Error.WriteLine("usage: mono Web.exe [--port 8888] [--version V2.1.1.11] [--posts posts]");
                Console.Error.WriteLine("  --port     the loopback port to listen on (the programs' http_proxy)");
                Console.Error.WriteLine("  --version  the latest version the version server answers");
                Console.Error.WriteLine("  --posts    the folder that keeps the tweets and photos posted");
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
                    string header, host = "", account = null, contentType = "";
                    while ((header = ReadLine(stream)) != "")
                    {
                        string value = header.Substring(header.IndexOf(':') + 1).Trim();
                        if (header.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase))
                        {
                            length = int.Parse(value);
                        }
                        else if (header.StartsWith("Host:", StringComparison.OrdinalIgnoreCase))
                        {
                            host = value;
                        }
                        else if (header.StartsWith("Content-Type:", StringComparison.OrdinalIgnoreCase))
                        {
                            contentType = value;
                        }
                        else if (header.StartsWith("Authorization: Basic ", StringComparison.OrdinalIgnoreCase))
                        {
                            account = Encoding.UTF8.GetString(Convert.FromBase64String(header.Substring(21).Trim()));
                        }
                        else if (header.StartsWith("Expect:", StringComparison.OrdinalIgnoreCase) && value.ToLowerInvariant() == "100-continue")
                        {
                            byte[] goOn = Encoding.ASCII.GetBytes("HTTP/1.1 100 Continue\r\n\r\n");
                            stream.Write(goOn, 0, goOn.Length);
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
                    if (method == "POST" && Services.Contains(PathOf(target)))
                    {
                        type = "text/plain";
                        Post(target, host, account, contentType, body, out status, out text);
                    }
                    else
                    {
                        Answer(method, target, out status, out type, out text);
                    }
                    Console.WriteLine("{0} {1} -> {2} {3}", method, target, status, text.Length > 60 ? text.Substring(0, 60) + "..." : text);
                    byte[] content = Encoding.UTF8.GetBytes(text);
                    // Mono takes a proxy's answer as kept alive unless Proxy-Connection says close.
                    byte[] head = Encoding.ASCII.GetBytes(string.Format("HTTP/1.1 {0} {1}\r\nContent-Type: {2}\r\nContent-Length: {3}\r\n{4}Connection: close\r\nProxy-Connection: close\r\n\r\n",
                        status, status == 200 ? "OK" : "Not Here", type, content.Length, status == 401 ? "WWW-Authenticate: Basic realm=\"sign in\"\r\n" : ""));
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
            string path = PathOf(target);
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

        /// <summary>The path of a request's target; a proxy gets the whole address (http://host/path?query).</summary>
        private static string PathOf(string target)
        {
            string path = target;
            if (path.StartsWith("http://"))
            {
                int slash = path.IndexOf('/', 7);
                path = slash < 0 ? "/" : path.Substring(slash);
            }
            int query = path.IndexOf('?');
            return query < 0 ? path : path.Substring(0, query);
        }

        private static readonly string[] Services = { "/statuses/update.xml", "/api/uploadAndPost", "/photos/upload.php" };

        /// <summary>
        /// Takes a tweet (its text in the query's status) or a photo (the multipart body's file part,
        /// its caption in the query's message or caption) from a signed-in account and keeps it.
        /// </summary>
        private static void Post(string target, string host, string account, string contentType, byte[] body, out int status, out string text)
        {
            int colon = account == null ? -1 : account.IndexOf(':');
            if (colon <= 0 || colon == account.Length - 1)
            {
                status = 401;
                text = "Sign in with your user name and password.";
                return;
            }
            string user = account.Substring(0, colon);
            if (target.StartsWith("http://"))
            {
                host = target.Substring(7).Split('/')[0];
            }
            var query = System.Web.HttpUtility.ParseQueryString(target.Contains("?") ? target.Substring(target.IndexOf('?') + 1) : "");
            string folder = Path.Combine(posts, host, user);
            Directory.CreateDirectory(folder);
            int number = Interlocked.Increment(ref postCount);
            status = 200;
            text = "http://" + host + "/" + user + "/" + number;
            if (PathOf(target) == Services[0])
            {
                File.WriteAllText(Path.Combine(folder, number + ".txt"), query["status"] ?? "");
                Console.WriteLine("tweet by {0}: {1}", user, query["status"]);
                return;
            }
            // The file part: its headers end with a blank line, its bytes with CRLF and the boundary.
            Encoding bytes = Encoding.GetEncoding(28591);
            string raw = bytes.GetString(body), boundary = "--" + contentType.Substring(contentType.IndexOf("boundary=") + 9).Trim('"');
            int part = raw.IndexOf("filename=\"");
            int start = part < 0 ? -1 : raw.IndexOf("\r\n\r\n", part);
            int end = start < 0 ? -1 : raw.IndexOf("\r\n" + boundary, start);
            if (end < 0)
            {
                status = 400;
                text = "No photo in the upload.";
                return;
            }
            string name = Path.GetFileName(raw.Substring(part + 10, raw.IndexOf('"', part + 10) - part - 10));
            string caption = query["message"] ?? query["caption"] ?? "";
            File.WriteAllBytes(Path.Combine(folder, number + "-" + name), bytes.GetBytes(raw.Substring(start + 4, end - start - 4)));
            File.WriteAllText(Path.Combine(folder, number + "-" + name + ".txt"), caption);
            Console.WriteLine("photo by {0} on {1}: {2} ({3} bytes), caption: {4}", user, host, name, end - start - 4, caption);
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
