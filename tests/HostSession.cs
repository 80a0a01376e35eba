using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;

/// <summary>
/// The host run as a player would: started with options, fed one command a line; Show returns the
/// printed screen and Log what the game logged so far.
/// </summary>
public sealed class HostSession : IDisposable
{
    readonly Process process;
    readonly StringBuilder log = new StringBuilder();
    int shown, logged;

    public HostSession(string options)
    {
        var info = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "Host.dll") + "\" " + options)
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            UseShellExecute = false,
        };
        process = Process.Start(info);
        process.ErrorDataReceived += (sender, e) =>
        {
            lock (log)
            {
                log.AppendLine(e.Data);
                if (e.Data == "--- shown")
                {
                    logged++;
                    Monitor.PulseAll(log);
                }
            }
        };
        process.BeginErrorReadLine();
    }

    public static string NewData()
    {
        string dir = Path.Combine(Path.GetTempPath(), "pool-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        return dir;
    }

    public HostSession Send(params string[] commands)
    {
        foreach (string command in commands)
        {
            process.StandardInput.WriteLine(command);
        }
        return this;
    }

    /// <summary>
    /// Runs the commands, then `show`, and returns the screen (it ends with the time-scale line).
    /// </summary>
    public string Show(params string[] commands)
    {
        Send(commands);
        process.StandardInput.WriteLine("show");
        var screen = new StringBuilder();
        string line;
        while ((line = process.StandardOutput.ReadLine()) != null)
        {
            screen.AppendLine(line);
            if (line.StartsWith("timeScale"))
            {
                break;
            }
        }
        shown++;
        lock (log)
        {
            while (logged < shown && !process.HasExited)
            {
                Monitor.Wait(log, 1000);
            }
        }
        return screen.ToString();
    }

    public string Log
    {
        get
        {
            Show();
            lock (log)
            {
                return log.ToString();
            }
        }
    }

    /// <summary>
    /// Ends the run with `quit` and returns the whole log.
    /// </summary>
    public string Quit()
    {
        process.StandardInput.WriteLine("quit");
        process.StandardInput.Close();
        process.WaitForExit();
        lock (log)
        {
            return log.ToString();
        }
    }

    public void Dispose()
    {
        if (!process.HasExited)
        {
            Quit();
        }
        process.Dispose();
    }
}
