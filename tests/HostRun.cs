/*
 * Runs Host.dll under dotnet as a separate process with a new prefs file, seed 0 and an optional
 * platform. It feeds the commands followed by quit, then returns stdout once the host exits or is
 * killed after two minutes.
 */
using System;
using System.Diagnostics;
using System.IO;

/// <summary>Starts the built host as its own process, types the commands and returns what it printed.</summary>
static class HostRun
{
	public static string Run(string commands, string platform = null)
	{
		// A unique file per run, so runs never share saved preferences; it is deleted afterwards.
		string prefs = Path.Combine(Path.GetTempPath(), "geometry-test-" + Guid.NewGuid().ToString("N") + ".txt");
		var info = new ProcessStartInfo("dotnet")
		{
			RedirectStandardInput = true,
			RedirectStandardOutput = true,
			RedirectStandardError = true,
			UseShellExecute = false,
		};
		info.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Host.dll"));
		info.ArgumentList.Add("--prefs");
		info.ArgumentList.Add(prefs);
		info.ArgumentList.Add("--seed");
		info.ArgumentList.Add("0");
		if (platform != null) { info.ArgumentList.Add("--platform"); info.ArgumentList.Add(platform); }
		using Process p = Process.Start(info);
		// Drains stderr in the background so a full error pipe cannot stall the host while stdout
		// is read.
		_ = p.StandardError.ReadToEndAsync();
		// Carriage returns are dropped, and the appended quit ends the host after the last
		// command.
		p.StandardInput.Write(commands.Replace("\r", "") + "\nquit\n");
		p.StandardInput.Close();
		string output = p.StandardOutput.ReadToEnd();
		if (!p.WaitForExit(120000)) p.Kill();
		File.Delete(prefs);
		return output;
	}
}
