/*
 * Runs the purge executable under mono as a child process against a temporary data home, then
 * checks its output and what remains on disk. Tests seed files under VPN_Sync with Touch, then
 * call Purge, which demands exit code 0 even when an error line is printed.
 */
using System.Diagnostics;
using System.IO;
using Xunit;

public class PurgeTests
{
    /// <summary>
    /// xUnit builds a new instance per test, so each test gets its own empty temporary directory.
    /// </summary>
    readonly string home = Directory.CreateTempSubdirectory().FullName;

    string VpnSync(string path = "") => Path.Combine(home, "VPN_Sync", path);

    void Touch(string path)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(VpnSync(path)));
        File.WriteAllText(VpnSync(path), "x");
    }

    string Purge()
    {
        var start = new ProcessStartInfo("mono", "VPN_Sync_User_Purge.exe") { RedirectStandardOutput = true };
        // Points the program's data home at the temp directory, so only the seeded files are
        // affected.
        start.Environment["XDG_DATA_HOME"] = home;
        start.Environment["MONO_IOMAP"] = "all";
        using var process = Process.Start(start);
        // Reading all output before WaitForExit keeps a full pipe from stalling the child.
        var output = process.StandardOutput.ReadToEnd();
        process.WaitForExit();
        Assert.Equal(0, process.ExitCode);
        return output;
    }

    [Fact]
    public void PurgesVpnSyncAndLeavesSiblings()
    {
        Touch("OpenVPN_Keys/a.ovpn");
        Touch("OpenVPN_Keys/b.ovpn");
        Touch("SS_Keys/c.json");
        Touch("shadowsocks/gui-config.json");
        Touch("settings.xml");
        Directory.CreateDirectory(Path.Combine(home, "Other"));

        Assert.Equal("", Purge());
        Assert.False(Directory.Exists(VpnSync()));
        Assert.True(Directory.Exists(Path.Combine(home, "Other")));
    }

    [Fact]
    public void ReportsErrorWhenNothingToPurge()
    {
        Assert.Equal("error deleting shadowsocks json\n", Purge());
    }

    [Fact]
    public void IrregularLayoutIsStillRemoved()
    {
        Touch("SS_Keys/c.json");
        Touch("shadowsocks/gui-config.json");
        Touch("shadowsocks/other.txt");
        Touch("settings.xml");

        // Despite the error line, the whole VPN_Sync tree must still be gone.
        Assert.Equal("error deleting shadowsocks json\n", Purge());
        Assert.False(Directory.Exists(VpnSync()));
    }
}
