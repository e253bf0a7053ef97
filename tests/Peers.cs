using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

/// <summary>A program of the build run as its own process: the Photon relay, or a second game.</summary>
public sealed class Peer : IDisposable
{
	readonly Process process;
	readonly StringBuilder output = new StringBuilder();

	Peer(string dll, string arguments, string prefs, string server)
	{
		ProcessStartInfo start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, dll) + " " + arguments)
		{
			RedirectStandardInput = true, RedirectStandardOutput = true, UseShellExecute = false,
			WorkingDirectory = Path.GetTempPath()
		};
		if (prefs != null) start.Environment["PLAYER_PREFS"] = prefs;
		if (server != null) start.Environment["PHOTON_SERVER"] = server;
		process = Process.Start(start);
		process.OutputDataReceived += (sender, e) => { lock (output) output.AppendLine(e.Data); };
		process.BeginOutputReadLine();
	}

	/// <summary>A relay on a free loopback port; PHOTON_SERVER points this process's game at it.</summary>
	public static Peer Relay()
	{
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		Environment.SetEnvironmentVariable("PHOTON_SERVER", "127.0.0.1:" + port);
		Peer relay = new Peer("PhotonServer.dll", port.ToString(), null, null);
		relay.WaitFor("Photon relay on");
		return relay;
	}

	public static Peer Game() { return new Peer("Host.dll", "", Path.GetTempFileName(), Environment.GetEnvironmentVariable("PHOTON_SERVER")); }

	public string Output { get { lock (output) return output.ToString(); } }

	public void Send(params string[] commands)
	{
		foreach (string command in commands) process.StandardInput.WriteLine(command);
		process.StandardInput.Flush();
	}

	int done;

	/// <summary>Runs the commands in the game and waits until they are done; returns all the output.</summary>
	public string Run(params string[] commands)
	{
		string marker = "show Done" + (++done);
		Send(commands);
		Send(marker);
		return WaitFor("> " + marker);
	}

	/// <summary>Waits until the output holds the text, at most 30 s; returns all of it.</summary>
	public string WaitFor(string text)
	{
		DateTime until = DateTime.Now.AddSeconds(30);
		while (!Output.Contains(text) && DateTime.Now < until) Thread.Sleep(20);
		return Output;
	}

	public void Dispose()
	{
		if (!process.HasExited) process.Kill(true);
		process.Dispose();
	}
}
