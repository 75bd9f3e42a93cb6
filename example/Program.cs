/*
 * Prints each setting, then runs any command given and echoes its standard output line by line
 * until it exits.
 */
using System;
using System.Diagnostics;
using System.Linq;

// Prints the settings loaded from the working directory, then relays the output of the command
// given on the command line, if any.
class Program
{
    static void Main(string[] args)
    {
        settings.Settings s = new settings.Settings();
        Console.WriteLine("ip: " + s.getIp());
        Console.WriteLine("port: " + s.getPort());
        Console.WriteLine("user: " + s.getUser());
        Console.WriteLine("pass: " + s.getPass());
        Console.WriteLine("path: " + s.getPath());
        Console.WriteLine("overwrite: " + s.getOverwrite());
        Console.WriteLine("backup: " + s.getBackup());
        if (args.Length == 0)
            return;
        Process p = new Process();
        // Arguments after the first are each wrapped in quotes, with inner quotes escaped by a
        // backslash, so the arguments a b and say "hi" become "a b" "say \"hi\"".
        p.StartInfo = new ProcessStartInfo(args[0], String.Join(" ", args.Skip(1).Select(a => "\"" + a.Replace("\"", "\\\"") + "\"")));
        // Redirecting output requires the shell not be used.
        p.StartInfo.UseShellExecute = false;
        p.StartInfo.RedirectStandardOutput = true;
        xbmcUpdater.DataReceivedHandler handler = PrintLine;
        p.OutputDataReceived += new DataReceivedEventHandler(handler);
        p.Start();
        // Asynchronous reading can only begin after Start.
        p.BeginOutputReadLine();
        p.WaitForExit();
    }

    static void PrintLine(object sender, DataReceivedEventArgs e)
    {
        // Null data marks the end of the output stream.
        if (e.Data != null)
            Console.WriteLine(e.Data);
    }
}
