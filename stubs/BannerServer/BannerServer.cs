// Stand-in for the game's house-banner server (AppConst.ServerRoot): a plain HTTP server on this
// machine. It answers GET of the two files under ServerRoot's image folder, /ojisan/img/config.txt
// and /ojisan/img/banner_button.png, with what the files of that name in its folder hold (read at
// each request), and 404 for anything else. The game reaches it through the standard proxy setting:
// point the http_proxy environment variable, or HttpClient.DefaultProxy, at Address, and requests
// come in proxy form, with the absolute URL in the request line.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

public sealed class BannerServer : IDisposable
{
    private const string ImagePath = "/ojisan/img/";
    private static readonly string[] Files = { "config.txt", "banner_button.png" };

    private readonly string folder;
    private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);

    // The folder of config.txt and banner_button.png: the copies beside this file, in the build output.
    public static string DefaultFolder
    {
        get { return Path.Combine(AppContext.BaseDirectory, "BannerServer"); }
    }

    // Starts listening on a free port of this machine.
    public BannerServer(string folder)
    {
        this.folder = folder;
        listener.Start();
        Task.Run(AcceptLoop);
    }

    public Uri Address
    {
        get { return new Uri("http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/"); }
    }

    public void Dispose()
    {
        listener.Stop();
    }

    private async Task AcceptLoop()
    {
        while (true)
        {
            TcpClient client;
            try
            {
                client = await listener.AcceptTcpClientAsync();
            }
            catch (Exception)
            {
                return;
            }
            Task.Run(() => Answer(client));
        }
    }

    private void Answer(TcpClient client)
    {
        using (client)
        using (NetworkStream stream = client.GetStream())
        {
            StreamReader reader = new StreamReader(stream, Encoding.ASCII);
            string[] request = (reader.ReadLine() ?? "").Split(' ');
            // The headers are not needed.
            while (!string.IsNullOrEmpty(reader.ReadLine()))
            {
            }

            // Proxy form (http://host/path) or origin form (/path).
            Uri url;
            string path = request.Length < 2 ? "" : Uri.TryCreate(request[1], UriKind.Absolute, out url) ? url.AbsolutePath : request[1];
            string name = path.StartsWith(ImagePath) ? path.Substring(ImagePath.Length) : "";
            string file = Path.Combine(folder, name);
            bool found = request[0] == "GET" && Array.IndexOf(Files, name) >= 0 && File.Exists(file);

            string status = found ? "200 OK" : "404 Not Found";
            string type = !found ? "text/html" : name.EndsWith(".png") ? "image/png" : "text/plain";
            byte[] body = found ? File.ReadAllBytes(file) : Encoding.ASCII.GetBytes("<html><body>404 Not Found</body></html>");
            byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Type: " + type
                + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
            stream.Write(head, 0, head.Length);
            stream.Write(body, 0, body.Length);
        }
    }
}
