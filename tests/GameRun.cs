// Plays the built game as a player would: the host (Host.dll) in its own process with a fresh save
// folder, the stand-in config server on a free port of 127.0.0.1, typed commands on standard input;
// returns what the game printed. Saves stay between the runs of one GameRun, as between launches.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Newtonsoft.Json.Linq;

public sealed class GameRun : IDisposable
{
    public readonly string SaveFolder = Directory.CreateTempSubdirectory("hexland-").FullName;
    public readonly Dictionary<string, string> Settings = new Dictionary<string, string>();
    // A pause in real time after each launch, before the commands are typed, for the rules that go
    // by the wall clock.
    public TimeSpan PauseFirst = TimeSpan.Zero;
    ConfigServer server;

    // configPath: the config JSON the server gives (default config.json beside the tests).
    public GameRun(bool withServer = true, string configPath = null)
    {
        int port = FreePort();
        if (withServer)
        {
            server = new ConfigServer(port, configPath ?? Path.Combine(AppContext.BaseDirectory, "config.json"));
            server.Start();
        }
        Settings["GAME_SERVER_URL"] = "http://127.0.0.1:" + port + "/config?os=android";
        // One seed for every run, so that a run goes the same way each time.
        Settings["GAME_SEED"] = "1";
    }

    public string Play(params string[] commands)
    {
        ProcessStartInfo start = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "Host.dll") + "\" --save \"" + SaveFolder + "\"")
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            UseShellExecute = false,
        };
        foreach (KeyValuePair<string, string> setting in Settings)
        {
            start.Environment[setting.Key] = setting.Value;
        }
        using (Process game = Process.Start(start))
        {
            var error = game.StandardError.ReadToEndAsync();
            var output = game.StandardOutput.ReadToEndAsync();
            System.Threading.Thread.Sleep(PauseFirst);
            foreach (string command in commands)
            {
                game.StandardInput.WriteLine(command);
            }
            game.StandardInput.WriteLine("quit");
            game.StandardInput.Close();
            if (!game.WaitForExit(120000))
            {
                game.Kill(true);
                throw new TimeoutException("the game did not quit");
            }
            return output.Result + error.Result;
        }
    }

    // The config server's file with some `conf` keys changed, as a new file.
    public static string Config(params (string key, int value)[] changes)
    {
        JObject config = JObject.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "config.json")));
        foreach (var change in changes)
            config["conf"][change.key] = change.value;
        string path = Path.Combine(Path.GetTempPath(), "hexland-config-" + Guid.NewGuid().ToString("N") + ".json");
        File.WriteAllText(path, config.ToString());
        return path;
    }

    // A value of the ES2 default save (key -> the value's bytes in base64), and writing one.
    public byte[] Saved(string key)
    {
        return Convert.FromBase64String((string)JObject.Parse(File.ReadAllText(SaveFile))[key]);
    }

    public void Save(string key, byte[] value)
    {
        JObject save = JObject.Parse(File.ReadAllText(SaveFile));
        save[key] = Convert.ToBase64String(value);
        File.WriteAllText(SaveFile, save.ToString());
    }

    string SaveFile { get { return Path.Combine(SaveFolder, "es2", "default.txt"); } }

    public static int Count(string text, string part)
    {
        return text.Split(part).Length - 1;
    }

    public static int FreePort()
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    public void Dispose()
    {
        if (server != null)
        {
            server.Stop();
        }
        Directory.Delete(SaveFolder, true);
    }
}
