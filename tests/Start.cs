using System;
using System.Diagnostics;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// Runs the start as a user does, with saved values as arguments and commands on standard input.
/// </summary>
static class Start {
    /// <summary>
    /// What the start printed: [0] at load, then [i] after the i-th command, which it begins with.
    /// </summary>
    public static string[] Run(string saved, params string[] commands) {
        var info = new ProcessStartInfo("dotnet", "example.dll " + saved) {
            WorkingDirectory = AppContext.BaseDirectory, RedirectStandardInput = true, RedirectStandardOutput = true,
        };
        using var p = Process.Start(info);
        p.StandardInput.Write(string.Join("\n", commands));
        p.StandardInput.Close();
        string output = p.StandardOutput.ReadToEnd();
        p.WaitForExit();
        return Regex.Split(output, "(?m)^> ");
    }

    /// <summary>
    /// Asserts that what was printed holds each of these.
    /// </summary>
    public static void Has(string printed, params string[] parts) {
        foreach (string part in parts) {
            Assert.Contains(part, printed);
        }
    }

    /// <summary>
    /// Asserts that nothing changed: only the command was printed.
    /// </summary>
    public static void Still(string printed) => Assert.Single(printed.Trim().Split('\n'));
}
