// Stand-in for the web server of the coffee-world content: a small HTTP server on localhost (bound to 127.0.0.1) that
// answers a GET with the file of its folder that the path names (404 when there is none). Started as a program it
// serves its own `content` folder (or the folder given) on port 5080 (or --port N) until it is ended; tests start it
// in process.
using System;
using System.IO;
using System.Net;
using System.Threading;
using System.Threading.Tasks;

namespace ContentServer
{
    public sealed class ContentServer : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly string _folder;

        public ContentServer(string folder, int port)
        {
            _folder = folder;
            Address = new Uri($"http://localhost:{port}/");
            _listener.Prefixes.Add(Address.ToString());
        }

        public Uri Address { get; }

        public static void Main(string[] args)
        {
            int port = 5080;
            string folder = Path.Combine(AppContext.BaseDirectory, "content");
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--port")
                {
                    port = int.Parse(args[++i]);
                }
                else
                {
                    folder = args[i];
                }
            }

            using ContentServer server = new ContentServer(folder, port);
            server.Start();
            Console.WriteLine($"serving {folder} at {server.Address}");
            Thread.Sleep(Timeout.Infinite);
        }

        public void Start()
        {
            _listener.Start();
            _ = Task.Run(Serve);
        }

        public void Dispose()
        {
            _listener.Close();
        }

        private async Task Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = await _listener.GetContextAsync();
                }
                catch (Exception ex) when (ex is HttpListenerException || ex is ObjectDisposedException || ex is InvalidOperationException)
                {
                    return;
                }

                using HttpListenerResponse response = context.Response;
                string file = Path.Combine(_folder, Uri.UnescapeDataString(context.Request.Url.AbsolutePath.TrimStart('/')));
                if (File.Exists(file))
                {
                    byte[] body = File.ReadAllBytes(file);
                    await response.OutputStream.WriteAsync(body);
                }
                else
                {
                    response.StatusCode = 404;
                }
            }
        }
    }
}
