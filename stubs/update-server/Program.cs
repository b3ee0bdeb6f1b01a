// Stand-in for the maker's update server (http://updates.example/): a small HTTP/1.0 file
// server on 127.0.0.1 that serves its www folder by URL path. It also answers proxy-form requests
// ("GET http://updates.example/pcTools/... HTTP/1.1"), so http_proxy=http://127.0.0.1:PORT
// sends the program's downloads here. --app-ver-code / --upgrade-ver-code rewrite the
// version codes (and names 1.0.N) in any config.ini it serves.
//
// Usage: update-server.exe [--port N] [--app-ver-code N] [--upgrade-ver-code N]
//   --port 0 (the default) takes a free port; the port in use is printed on the first line.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace UpdateServer
{
    class Program
    {
        private static string mFolder;
        private static string mAppVerCode;
        private static string mUpgradeVerCode;

        static int Main(string[] args)
        {
            int port = 0;
            mFolder = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "www"));
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--port":
                        port = int.Parse(args[i + 1]);
                        break;
                    case "--app-ver-code":
                        mAppVerCode = int.Parse(args[i + 1]).ToString();
                        break;
                    case "--upgrade-ver-code":
                        mUpgradeVerCode = int.Parse(args[i + 1]).ToString();
                        break;
                    default:
                        Console.Error.WriteLine("unknown option " + args[i]);
                        return 2;
                }
            }

            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            port = ((IPEndPoint)listener.LocalEndpoint).Port;
            Console.WriteLine("update-server listening on http://127.0.0.1:" + port + "/ serving " + mFolder);
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                ThreadPool.QueueUserWorkItem(Serve, client);
            }
        }

        private static void Serve(object state)
        {
            using (TcpClient client = (TcpClient)state)
            {
                try
                {
                    NetworkStream stream = client.GetStream();
                    stream.ReadTimeout = 5000;
                    StreamReader reader = new StreamReader(stream, Encoding.ASCII);
                    string requestLine = reader.ReadLine();
                    if (requestLine == null)
                    {
                        return;
                    }
                    // Skip the headers up to the blank line.
                    string header = reader.ReadLine();
                    while (!string.IsNullOrEmpty(header))
                    {
                        header = reader.ReadLine();
                    }

                    string[] parts = requestLine.Split(' ');
                    byte[] body = ReadFile(parts[1]);
                    int status = body == null ? 404 : 200;
                    Console.WriteLine(requestLine + " -> " + status);

                    string reason = status == 200 ? "OK" : "Not Found";
                    if (body == null)
                    {
                        body = Encoding.ASCII.GetBytes(status + " " + reason + "\r\n");
                    }
                    string head = "HTTP/1.0 " + status + " " + reason + "\r\n"
                        + "Content-Type: application/octet-stream\r\n"
                        + "Content-Length: " + body.Length + "\r\n"
                        + "Connection: close\r\n\r\n";
                    byte[] headBytes = Encoding.ASCII.GetBytes(head);
                    stream.Write(headBytes, 0, headBytes.Length);
                    stream.Write(body, 0, body.Length);
                }
                catch (Exception ex)
                {
                    Console.WriteLine("error: " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Maps a request target (a path, or an absolute URI in proxy form) to a file under the
        /// folder; null when there is no such file.
        /// </summary>
        private static byte[] ReadFile(string target)
        {
            string path = target;
            if (target.StartsWith("http://", StringComparison.OrdinalIgnoreCase))
            {
                path = new Uri(target).AbsolutePath;
            }
            string file = Path.Combine(mFolder, path.TrimStart('/'));
            if (!File.Exists(file))
            {
                return null;
            }
            if (Path.GetFileName(file) == "config.ini")
            {
                return Encoding.ASCII.GetBytes(RewriteConfig(File.ReadAllLines(file)));
            }
            return File.ReadAllBytes(file);
        }

        /// <summary>
        /// Replaces the version codes given on the command line, and the matching names (1.0.N);
        /// the other lines are served as they are, with Windows line ends.
        /// </summary>
        private static string RewriteConfig(string[] lines)
        {
            StringBuilder text = new StringBuilder();
            foreach (string line in lines)
            {
                string key = line.Split('=')[0].Trim();
                if (mAppVerCode != null && key == "AppVerCode")
                {
                    text.Append("AppVerCode=" + mAppVerCode);
                }
                else if (mAppVerCode != null && key == "AppVerName")
                {
                    text.Append("AppVerName=1.0." + mAppVerCode);
                }
                else if (mUpgradeVerCode != null && key == "UpgradeVerCode")
                {
                    text.Append("UpgradeVerCode=" + mUpgradeVerCode);
                }
                else if (mUpgradeVerCode != null && key == "UpgradeVerName")
                {
                    text.Append("UpgradeVerName=1.0." + mUpgradeVerCode);
                }
                else
                {
                    text.Append(line);
                }
                text.Append("\r\n");
            }
            return text.ToString();
        }
    }
}
