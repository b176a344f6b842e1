// Plays the built game as a player would: the host (Host.dll) in its own process with a fresh save
// folder, the stand-in config server on a free port of 127.0.0.1, typed commands on standard input;
// returns what the game printed. Saves stay between the runs of one GameRun, as between launches.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;

public sealed class GameRun : IDisposable
{
    public readonly string SaveFolder = Directory.CreateTempSubdirectory("hexland-").FullName;
    public readonly Dictionary<string, string> Settings = new Dictionary<string, string>();
    ConfigServer server;

    public GameRun(bool withServer = true)
    {
        int port = FreePort();
        if (withServer)
        {
            server = new ConfigServer(port, Path.Combine(AppContext.BaseDirectory, "config.json"));
            server.Start();
        }
        Settings["GAME_SERVER_URL"] = "http://127.0.0.1:" + port + "/config?os=android";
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

    static int FreePort()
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
