// Stand-in for the game's remote config server (the address in Config_Android.SERVER_URL that
// AdMgr fetches): answers every request on http://127.0.0.1:<port>/, whatever its path and query,
// with the config JSON file (config.json beside this file: the `conf` keys AdMgr reads and
// `country`). The file is read again for each request.
// Run: dotnet ConfigServer.dll [port, default 8765] [json file, default config.json in the output
// folder]; it serves until it is killed or its standard input closes.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;

public class ConfigServer
{
    private readonly string jsonPath;
    private readonly HttpListener listener = new HttpListener();

    public string Url { get; private set; }

    public ConfigServer(int port, string jsonPath)
    {
        this.jsonPath = jsonPath;
        Url = "http://127.0.0.1:" + port + "/";
        listener.Prefixes.Add(Url);
    }

    public void Start()
    {
        listener.Start();
        Task.Run(Serve);
    }

    public void Stop()
    {
        listener.Close();
    }

    private async Task Serve()
    {
        while (true)
        {
            HttpListenerContext context;
            try
            {
                context = await listener.GetContextAsync();
            }
            catch (Exception)
            {
                // The listener was stopped.
                return;
            }
            byte[] body = Encoding.UTF8.GetBytes(File.ReadAllText(jsonPath));
            context.Response.ContentType = "application/json; charset=utf-8";
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }
    }

    public static void Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : 8765;
        string path = args.Length > 1 ? args[1] : Path.Combine(AppContext.BaseDirectory, "config.json");
        ConfigServer server = new ConfigServer(port, path);
        server.Start();
        Console.WriteLine("config server: serving " + path + " on " + server.Url);
        Console.In.ReadToEnd();
        server.Stop();
    }
}
