/*
 * Tests the settings loader against temporary folders holding a Settings.xml: one test loads
 * in-process and checks defaults, the other runs the example under mono expecting an error box and
 * exit code 1.
 */
using System;
using System.Diagnostics;
using System.IO;
using settings;
using Xunit;

// One class: loading reads the current directory, so these tests must not run in parallel.
public class SettingsTests
{
    static string Folder(string xml)
    {
        // Makes a fresh random temp folder with the XML at Data Folder/Settings.xml inside it.
        string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        Directory.CreateDirectory(Path.Combine(dir, "Data Folder"));
        File.WriteAllText(Path.Combine(dir, "Data Folder", "Settings.xml"), xml);
        return dir;
    }

    static Process Start(string file, string args, string dir)
    {
        ProcessStartInfo info = new ProcessStartInfo(file, args);
        info.UseShellExecute = false;
        info.WorkingDirectory = dir;
        return Process.Start(info);
    }

    [Fact]
    public void FileOverridesDefaults()
    {
        string old = Directory.GetCurrentDirectory();
        Directory.SetCurrentDirectory(Folder("<Updater><ip>127.0.0.1</ip><port>2121</port><user>xbox</user><overwrite>TRUE</overwrite><unused>x</unused></Updater>"));
        try
        {
            Settings s = new Settings();
            // Only ip, port, user and overwrite are given, so pass, path and backup must keep
            // defaults, TRUE must read as true, and the unknown element must not break loading.
            Assert.Equal(new object[] { "127.0.0.1", "2121", "xbox", "Pass", "/E/Apps/XBMC", true, false },
                new object[] { s.getIp(), s.getPort(), s.getUser(), s.getPass(), s.getPath(), s.getOverwrite(), s.getBackup() });
        }
        finally
        {
            Directory.SetCurrentDirectory(old);
        }
    }

    [Theory]
    [InlineData("<Updater><ip>")]
    [InlineData("<Updater><overwrite>yes</overwrite></Updater>")]
    public void BadFileShowsBoxAndExits1(string xml)
    {
        string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Example.exe");
        Process example = Start("mono", "\"" + exe + "\"", Folder(xml));
        // xdotool waits for a window titled UPDATER ERROR and presses Return to close it; exit
        // code 0 means it was found.
        Process box = Start("xdotool", "search --sync --name \"UPDATER ERROR\" key Return", ".");
        bool shown = box.WaitForExit(30000) && box.ExitCode == 0;
        bool exited = example.WaitForExit(30000);
        // Leftover processes are killed before asserting so a failure leaves nothing running.
        if (!box.HasExited) box.Kill();
        if (!exited) example.Kill();
        Assert.True(shown, "no UPDATER ERROR box");
        Assert.True(exited, "the example did not exit");
        Assert.Equal(1, example.ExitCode);
    }
}
