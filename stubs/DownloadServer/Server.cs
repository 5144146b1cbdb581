// Stand-in for the design download server (http://downloads.example/<CODE>.dzk), which can't be had here.
// It serves the design archives (*.dzk) of one folder: GET /<CODE>.dzk, also as a proxy request with the
// absolute URL, answers the file, and any other request answers 404. The program reaches it through the
// http_proxy environment variable (http_proxy=http://127.0.0.1:<port>), so the address in the code stays.
// Usage: mono DownloadServer.exe <folder> [port]   (port 8080 when left out; the server runs until stopped)
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace DownloadServer
{
    public class Server
    {
        private readonly string folder;
        private readonly TcpListener listener;

        /// <summary>Listens on the loopback address at once; port 0 takes a free port (see Port).</summary>
        public Server(string folder, int port)
        {
            this.folder = folder;
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
        }

        public int Port
        {
            get { return ((IPEndPoint)listener.LocalEndpoint).Port; }
        }

        /// <summary>Answers requests one after another until Stop.</summary>
        public void Run()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = listener.AcceptTcpClient();
                }
                catch (SocketException)
                {
                    return;
                }
                catch (ObjectDisposedException)
                {
                    return;
                }
                using (client)
                {
                    try
                    {
                        Answer(client.GetStream());
                    }
                    catch (IOException)
                    {
                    }
                }
            }
        }

        public void Stop()
        {
            listener.Stop();
        }

        private void Answer(NetworkStream stream)
        {
            var reader = new StreamReader(stream, Encoding.ASCII);
            string[] request = (reader.ReadLine() ?? "").Split(' ');
            while (!string.IsNullOrEmpty(reader.ReadLine()))
            {
            }

            // "GET /CODE.dzk HTTP/1.1", or through a proxy "GET http://downloads.example/CODE.dzk HTTP/1.1".
            string file = null;
            if (request.Length == 3 && request[0] == "GET")
            {
                Uri url;
                string path = Uri.TryCreate(request[1], UriKind.Absolute, out url) ? url.AbsolutePath : request[1];
                string name = Uri.UnescapeDataString(path).TrimStart('/');
                if (path.StartsWith("/") && name == Path.GetFileName(name) && string.Equals(Path.GetExtension(name), ".dzk", StringComparison.OrdinalIgnoreCase) && File.Exists(Path.Combine(folder, name)))
                {
                    file = Path.Combine(folder, name);
                }
            }

            Console.WriteLine((file != null ? "200 " : "404 ") + string.Join(" ", request));
            byte[] body = file != null ? File.ReadAllBytes(file) : Encoding.ASCII.GetBytes("Not Found");
            string head = (file != null ? "HTTP/1.1 200 OK" : "HTTP/1.1 404 Not Found") + "\r\n" +
                          "Content-Type: " + (file != null ? "application/octet-stream" : "text/plain") + "\r\n" +
                          "Content-Length: " + body.Length + "\r\n" +
                          "Connection: close\r\n\r\n";
            byte[] headBytes = Encoding.ASCII.GetBytes(head);
            stream.Write(headBytes, 0, headBytes.Length);
            stream.Write(body, 0, body.Length);
        }

        public static void Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.WriteLine("Usage: mono DownloadServer.exe <folder with CODE.dzk files> [port]");
                return;
            }
            var server = new Server(Path.GetFullPath(args[0]), args.Length > 1 ? int.Parse(args[1]) : 8080);
            Console.WriteLine("Serving the *.dzk files of " + Path.GetFullPath(args[0]) + "; start the program with http_proxy=http://127.0.0.1:" + server.Port);
            server.Run();
        }
    }
}
