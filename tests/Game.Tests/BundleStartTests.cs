// Job J1: the start in asset-bundle mode. With a newer remote version the bundles whose hash
// changed are fetched from the remote folder and the version is saved before the login window
// opens; with no newer version the update is skipped and the local bundles are used.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text.RegularExpressions;
using ProtoBuf;
using Xunit;

public class BundleStartTests : IDisposable
{
    // The host runs from the test's folder, so its bundles and saved files are here.
    static readonly string Local = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
    static readonly string Saved = Path.Combine(AppContext.BaseDirectory, "PersistentData");
    const string UpdateNote = GameRun.Windows + "LoginWindow/UpdateNote label=\"1.0.0.2\"";

    readonly string m_remote = Path.Combine(Path.GetTempPath(), "bundles-" + Guid.NewGuid().ToString("N"));

    /// <summary>
    /// The remote folder of version 1.0.0.2: the manifest, in which the login window's hash
    /// changed, and the changed login window (a new label). Nothing is saved yet.
    /// </summary>
    public BundleStartTests()
    {
        if (Directory.Exists(Saved))
        {
            Directory.Delete(Saved, true);
        }
        string manifest = Read("Assetbundles", "AssetBundleManifest");
        Write("Assetbundles", "AssetBundleManifest", Regex.Replace(manifest, @"^ui/loginwindow \w+", "ui/loginwindow " + new string('f', 32), RegexOptions.Multiline));
        Write("ui/loginwindow", "assets/ui/LoginWindow.prefab", Read("ui/loginwindow", "assets/ui/loginwindow.prefab") + "\n  UpdateNote: UILabel(text=1.0.0.2)\n");
    }

    [Fact]
    public void NewerRemoteVersionFetchesChangedBundlesThenOpensLogin()
    {
        // A first update (1.0.0.1, from the local bundles: nothing changed) caches its manifest,
        // which the second one compares against.
        using (GameRun first = new GameRun("--bundles", "--remote-version", "1.0.0.1"))
        {
            first.WaitFor(GameRun.Login + "SelectedSerPanel/BeginBtn");
        }
        using (GameRun game = Start("1.0.0.2"))
        {
            game.WaitFor(UpdateNote);
            Assert.Contains(GameRun.Login + "SelectedSerPanel/BeginBtn", game.Screen);
            Assert.Equal("1.0.0.2", File.ReadAllText(Path.Combine(Saved, "Version.txt")));
            using (FileStream record = File.OpenRead(Path.Combine(Saved, "assetbundleRecord")))
            {
                Assert.Equal(new[] { "Assetbundles", "ui/loginwindow" }, Serializer.Deserialize<Dictionary<string, bool>>(record).Keys.OrderBy(k => k, StringComparer.Ordinal));
            }
        }
    }

    [Fact]
    public void NoNewerVersionSkipsUpdateAndStartsFromLocalBundles()
    {
        using (GameRun game = Start("1.0.0.1"))
        {
            game.WaitFor(GameRun.Login + "SelectedSerPanel/BeginBtn");
            Assert.DoesNotContain("UpdateNote", game.Screen);
            Assert.False(File.Exists(Path.Combine(Saved, "Version.txt")));
        }
    }

    GameRun Start(string remoteVersion)
    {
        return new GameRun("--bundles", "--local-version", "1.0.0.1", "--remote-version", remoteVersion, "--remote-root", new Uri(m_remote).AbsoluteUri);
    }

    static string Read(string bundle, string entry)
    {
        using (ZipArchive zip = ZipFile.OpenRead(Path.Combine(Local, bundle)))
        using (StreamReader reader = new StreamReader(zip.Entries.First(e => e.FullName.ToLowerInvariant() == entry.ToLowerInvariant()).Open()))
        {
            return reader.ReadToEnd();
        }
    }

    void Write(string bundle, string entry, string text)
    {
        string file = Path.Combine(m_remote, bundle);
        Directory.CreateDirectory(Path.GetDirectoryName(file));
        using (ZipArchive zip = ZipFile.Open(file, ZipArchiveMode.Create))
        using (StreamWriter writer = new StreamWriter(zip.CreateEntry(entry).Open()))
        {
            writer.Write(text);
        }
    }

    public void Dispose()
    {
        Directory.Delete(m_remote, true);
    }
}
