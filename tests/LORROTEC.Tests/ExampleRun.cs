using System;
using System.Diagnostics;
using System.IO;
using System.Linq;

/// <summary>
/// Runs the example (the start, as a player runs it) on a phone of its own: a fresh data folder, the commands
/// given on standard input. A second run on the same folder is the same player coming back.
/// </summary>
public sealed class ExampleRun : IDisposable
{
    public readonly string DataFolder = Path.Combine(Path.GetTempPath(), "lorrotec-test-" + Guid.NewGuid().ToString("N"));

    /// <summary>Runs the example with these command lines and returns what it printed.</summary>
    public string Run(params string[] commands)
    {
        ProcessStartInfo start = new ProcessStartInfo("dotnet", "exec \"" + Path.Combine(AppContext.BaseDirectory, "example.dll") + "\"")
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            UseShellExecute = false,
        };
        start.Environment["LORROTEC_DATA"] = DataFolder;
        using (Process process = Process.Start(start))
        {
            process.StandardInput.Write(string.Join("\n", commands.Append("quit")) + "\n");
            process.StandardInput.Close();
            var error = process.StandardError.ReadToEndAsync();
            string output = process.StandardOutput.ReadToEnd();
            if (!process.WaitForExit(120000))
            {
                process.Kill();
                throw new TimeoutException("the example did not quit");
            }
            return output + error.Result;
        }
    }

    /// <summary>The pages listed by the n-th `pages` command of a run (0 = the first).</summary>
    public static string[] Pages(string output, int n = 0)
    {
        string line = output.Split('\n').Where(l => l.StartsWith("pages: ")).ElementAt(n);
        return line.Substring(7).Trim().Split(new[] { ", " }, StringSplitOptions.RemoveEmptyEntries);
    }

    /// <summary>A new player's first start, through the starter pack to the main menu.</summary>
    public string StartNewPlayer(params string[] thenCommands)
    {
        return Run(new[] { "click CFTUEStarterPackTap.OnTapToOpenClicked", "frames 2", "click CFTUEStarterPackOpen.OnOpenClicked", "frames 2" }
            .Concat(thenCommands).ToArray());
    }

    public void Dispose()
    {
        if (Directory.Exists(DataFolder))
        {
            Directory.Delete(DataFolder, true);
        }
    }
}
