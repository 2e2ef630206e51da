// Stand-in for the game's server (not the real one): HTTP replies from the data folder and the room socket.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace stub_server
{
    public class game_server : IDisposable
    {
        static readonly string[] pictures = { "order", "call_gift", "call", "cma" };
        static readonly UTF8Encoding utf8 = new UTF8Encoding(false);

        readonly string data;
        readonly object sync = new object();
        readonly Dictionary<string, string> replies = new Dictionary<string, string>();
        readonly List<string> received = new List<string>();
        readonly List<string> httpLog = new List<string>();
        readonly List<NetworkStream> clients = new List<NetworkStream>();
        HttpListener http;
        TcpListener socket;
        volatile bool stopped;

        public game_server(string dataFolder = null)
        {
            data = dataFolder ?? Path.Combine(Path.GetDirectoryName(typeof(game_server).Assembly.Location), "data");
        }

        public int HttpPort { get; private set; }
        public int SocketPort { get; private set; }
        public string BaseUrl => "http://127.0.0.1:" + HttpPort + "/";
        public bool AcceptPurchases { get; set; }

        public List<string> Received { get { lock (sync) return new List<string>(received); } }
        public List<string> HttpLog { get { lock (sync) return new List<string>(httpLog); } }

        /// <summary>Overrides the reply of one endpoint (also "A19", "QUPLAY", "APPWXN" for the socket).</summary>
        public void SetReply(string endpoint, string json)
        {
            lock (sync) replies[endpoint] = json;
        }

        public void Start() => Start(0, 0);

        /// <summary>Starts both listeners; a port of 0 takes a free one.</summary>
        public void Start(int httpPort, int socketPort)
        {
            socket = new TcpListener(IPAddress.Loopback, socketPort);
            socket.Start();
            SocketPort = ((IPEndPoint)socket.LocalEndpoint).Port;
            for (int attempt = 0; ; attempt++)
            {
                int port = httpPort > 0 ? httpPort : FreePort();
                var listener = new HttpListener();
                listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
                try { listener.Start(); }
                catch (HttpListenerException) when (httpPort == 0 && attempt < 10) { listener.Close(); continue; }
                http = listener;
                HttpPort = port;
                break;
            }
            new Thread(HttpLoop) { IsBackground = true }.Start();
            new Thread(AcceptLoop) { IsBackground = true }.Start();
        }

        static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        /// <summary>The reply text of a name: the override, else data/name+extension with {BASE} filled; null when none.</summary>
        string Text(string name, string extension)
        {
            string text;
            lock (sync) replies.TryGetValue(name, out text);
            if (text == null)
            {
                string file = Path.Combine(data, name + extension);
                if (name.IndexOfAny(new[] { '/', '\\' }) >= 0 || name.Contains("..") || !File.Exists(file)) return null;
                text = File.ReadAllText(file, Encoding.UTF8);
            }
            return text.Replace("{BASE}", BaseUrl).Trim();
        }

        // ---- HTTP ----

        void HttpLoop()
        {
            while (!stopped)
            {
                HttpListenerContext context;
                try { context = http.GetContext(); }
                catch { break; }
                ThreadPool.QueueUserWorkItem(_ => Answer(context));
            }
        }

        void Answer(HttpListenerContext context)
        {
            try
            {
                var request = context.Request;
                string body;
                using (var reader = new StreamReader(request.InputStream, Encoding.UTF8)) body = reader.ReadToEnd();
                lock (sync) httpLog.Add(request.HttpMethod + " " + request.Url.PathAndQuery + " " + body);

                string path = Uri.UnescapeDataString(request.Url.AbsolutePath).Trim('/');
                byte[] bytes = null;
                string type = "application/octet-stream";
                if (Array.IndexOf(pictures, path) >= 0)
                {
                    bytes = BlankPng(); type = "image/png";
                }
                else if (path.StartsWith("files/"))
                {
                    string root = Path.GetFullPath(Path.Combine(data, "files")) + Path.DirectorySeparatorChar;
                    string file = Path.GetFullPath(Path.Combine(root, path.Substring(6)));
                    if (file.StartsWith(root) && File.Exists(file)) bytes = File.ReadAllBytes(file);
                    else if (file.StartsWith(root) && file.EndsWith(".png")) bytes = BlankPng();
                    if (file.EndsWith(".png")) type = "image/png";
                }
                else
                {
                    string json = Text(path, ".json");
                    if (json != null) { bytes = utf8.GetBytes(json); type = "application/json; charset=utf-8"; }
                }

                var response = context.Response;
                if (bytes == null)
                {
                    response.StatusCode = 404;
                    bytes = utf8.GetBytes("not found");
                    type = "text/plain";
                }
                response.ContentType = type;
                response.ContentLength64 = bytes.Length;
                response.OutputStream.Write(bytes, 0, bytes.Length);
                response.Close();
            }
            catch
            {
                try { context.Response.Abort(); } catch { }
            }
        }

        /// <summary>A 4x4 white RGBA PNG, built here (zlib data, CRC-32 chunks).</summary>
        static byte[] BlankPng()
        {
            const int size = 4;
            var raw = new MemoryStream();
            for (int y = 0; y < size; y++)
            {
                raw.WriteByte(0); // filter: none
                for (int x = 0; x < size * 4; x++) raw.WriteByte(255);
            }
            var packed = new MemoryStream();
            using (var z = new ZLibStream(packed, CompressionLevel.Optimal, true)) raw.WriteTo(z);

            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            var header = new MemoryStream();
            header.Write(BigEndian(size)); header.Write(BigEndian(size));
            header.Write(new byte[] { 8, 6, 0, 0, 0 }); // 8 bits, RGBA
            Chunk(png, "IHDR", header.ToArray());
            Chunk(png, "IDAT", packed.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void Chunk(Stream png, string name, byte[] content)
        {
            byte[] typed = new byte[4 + content.Length];
            Encoding.ASCII.GetBytes(name).CopyTo(typed, 0);
            content.CopyTo(typed, 4);
            uint crc = 0xFFFFFFFF;
            foreach (byte b in typed)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
            }
            png.Write(BigEndian(content.Length));
            png.Write(typed);
            png.Write(BigEndian((int)~crc));
        }

        static byte[] BigEndian(int value) =>
            new[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value };

        // ---- room socket ----

        void AcceptLoop()
        {
            while (!stopped)
            {
                TcpClient client;
                try { client = socket.AcceptTcpClient(); }
                catch { break; }
                new Thread(() => Serve(client)) { IsBackground = true }.Start();
            }
        }

        /// <summary>Reads frames α|userid|type|message|γ; a read may hold several frames or part of one.</summary>
        void Serve(TcpClient client)
        {
            NetworkStream stream = client.GetStream();
            lock (sync) clients.Add(stream);
            Decoder decoder = utf8.GetDecoder(); // keeps a character split across reads
            var pending = new StringBuilder();
            byte[] buffer = new byte[8192];
            char[] chars = new char[buffer.Length + 4];
            try
            {
                int count;
                while ((count = stream.Read(buffer, 0, buffer.Length)) > 0)
                {
                    pending.Append(chars, 0, decoder.GetChars(buffer, 0, count, chars, 0));
                    string text = pending.ToString();
                    int end;
                    while ((end = text.IndexOf('γ')) >= 0)
                    {
                        string frame = text.Substring(0, end + 1);
                        text = text.Substring(end + 1);
                        int start = frame.LastIndexOf('α');
                        if (start >= 0) Apply(stream, frame.Substring(start));
                    }
                    pending.Clear().Append(text);
                }
            }
            catch { }
            lock (sync) clients.Remove(stream);
            client.Close();
        }

        void Apply(NetworkStream stream, string frame)
        {
            string[] parts = frame.Split('|');
            if (parts.Length < 5) return;
            string userid = parts[1], type = parts[2];
            string message = string.Join("|", parts, 3, parts.Length - 4);
            lock (sync) received.Add(userid + "|" + type + "|" + message);

            string reply;
            switch (type)
            {
                case "L1": case "S8": case "M660": case "M665": case "M668": case "ROLERUN":
                    reply = "200"; break;
                case "BUYROLE": reply = AcceptPurchases ? "200" : "300"; break;
                case "DUHUAN": reply = "300"; break; // every redeem code is refused
                case "G5": reply = message.Split('-')[0]; break;
                case "A19": reply = Text("A19", ".json"); break;
                case "QUPLAY": case "APPWXN": reply = Text(type, ".txt"); break;
                default: reply = null; break;
            }
            if (reply != null) Send(stream, "α|" + userid + "|" + type + "|" + reply + "|γ");
        }

        static void Send(NetworkStream stream, string text) => Send(stream, utf8.GetBytes(text));

        static void Send(NetworkStream stream, byte[] bytes)
        {
            lock (stream)
            {
                try { stream.Write(bytes, 0, bytes.Length); } catch { }
            }
        }

        public void Push(string userid, string type, string message) =>
            PushRaw("α|" + userid + "|" + type + "|" + message + "|γ");

        public void PushRaw(string text) => PushRaw(utf8.GetBytes(text));

        /// <summary>Bytes as they are, to every client: a frame may be cut anywhere, even inside a character.</summary>
        public void PushRaw(byte[] bytes)
        {
            NetworkStream[] all;
            lock (sync) all = clients.ToArray();
            foreach (var stream in all) Send(stream, bytes);
        }

        public void Dispose()
        {
            stopped = true;
            try { http?.Close(); } catch { }
            try { socket?.Stop(); } catch { }
            NetworkStream[] all;
            lock (sync) { all = clients.ToArray(); clients.Clear(); }
            foreach (var stream in all) try { stream.Close(); } catch { }
        }
    }
}
