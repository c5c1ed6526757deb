// The game's server stand-in (stubs/GameServer, its dll copied beside the tests) on a free loopback port with a
// fresh state file, the game pointed at it through GAME_SERVER; or, offline, at a port where nothing listens.
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;

public sealed class ServerStandIn : IDisposable
{
    static readonly string s_State = Path.Combine(Path.GetTempPath(), "game-tests-server-" + Environment.ProcessId + ".json");
    readonly int m_Port = FreePort();
    Process m_Server;

    /// <summary>The server with its default state, changed by edit.</summary>
    public ServerStandIn(Func<string, string> edit = null)
    {
        File.Delete(s_State);
        Launch();
        if (edit != null)
        {
            Stop();
            File.WriteAllText(s_State, edit(File.ReadAllText(s_State)));
            Launch();
        }
        Environment.SetEnvironmentVariable("GAME_SERVER", "http://127.0.0.1:" + m_Port);
    }

    void Launch()
    {
        string dll = Path.Combine(AppContext.BaseDirectory, "GameServer.dll");
        m_Server = Process.Start(new ProcessStartInfo("dotnet", "\"" + dll + "\" " + m_Port + " \"" + s_State + "\"") { RedirectStandardOutput = true });
        m_Server.StandardOutput.ReadLine();   // "GameServer listening on ...": the state is saved and requests are taken
        m_Server.StandardOutput.ReadToEndAsync();   // its request log, drained
    }

    /// <summary>The server stopped; the game still points at it, as a player whose server went away.</summary>
    public void Stop()
    {
        if (m_Server == null) return;
        m_Server.Kill();
        m_Server.WaitForExit();
        m_Server = null;
    }

    public void Dispose()
    {
        Stop();
        File.Delete(s_State);
        Environment.SetEnvironmentVariable("GAME_SERVER", null);
    }

    /// <summary>Offline: the game's server address is a port where nothing listens.</summary>
    public static void Offline() { Environment.SetEnvironmentVariable("GAME_SERVER", "http://127.0.0.1:" + FreePort()); }

    static int FreePort()
    {
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return port;
    }
}
