// The short host: does Unity's part. It builds the startup scene's objects (GameManager with its
// inspector values, and the scene objects the code finds by type or name), runs the frame loop,
// and takes typed commands, printing the screen (the UI dump) after each.
using System;
using System.Collections.Concurrent;
using System.Threading;
using UnityEngine;

static class Program
{
    const string Usage = "commands: click <path> | press <path> | type <path> <text> | show | wait <seconds> | quit";

    static int Main(string[] args)
    {
        string serverList = "http://127.0.0.1:9080/servers.json";
        string localVersion = "0.0.0.0", remoteVersion = "0.0.0.0";
        bool bundles = false, guide = false;
        for (int i = 0; i < args.Length; i++)
        {
            switch (args[i])
            {
                case "--server-list": serverList = args[++i]; break;
                case "--prefs": Player.PrefsPath = args[++i]; break;
                case "--bundles": bundles = true; break;
                case "--local-version": localVersion = args[++i]; break;
                case "--remote-version": remoteVersion = args[++i]; break;
                case "--remote-root": PathUtil.RemoteRoot = args[++i]; break;
                case "--guide": guide = true; break;
                default: Console.Error.WriteLine("usage: host [--server-list <url>] [--prefs <file>] [--bundles [--local-version <v>] [--remote-version <v>] [--remote-root <url>]] [--guide]"); return 2;
            }
        }

        // The startup scene, inactive while its inspector values are set, as Unity loads a scene.
        GameObject scene = new GameObject("GameManager");
        scene.SetActive(false);
        GameManager game = scene.AddComponent<GameManager>();
        game.resourceLoadType = bundles ? (ResourceLoadType)1 : ResourceLoadType.Resources;
        game.localVersion = localVersion;
        game.remoteVersion = remoteVersion;
        game.m_isShowGuide = guide;
        game.languageType = LanguageType.LanguageType_en;
        scene.AddComponent<ServerListManager>().serverListUrl = serverList;
        new GameObject("AudioSource").AddComponent<AudioSource>();
        new GameObject("AudioManager").AddComponent<AudioManager>();
        new GameObject("GameRoot");
        scene.SetActive(true);

        BlockingCollection<string> lines = new BlockingCollection<string>();
        new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                lines.Add(line);
            }
            lines.CompleteAdding();
        }) { IsBackground = true }.Start();

        Player.Run(1f);
        Print();
        while (!lines.IsCompleted)
        {
            string line;
            if (!lines.TryTake(out line, 30))
            {
                Player.Frame();
                continue;
            }
            string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                continue;
            }
            if (words[0] == "quit")
            {
                break;
            }
            float settle = 0.5f;
            GameObject target = words.Length > 1 ? UICamera.Find(words[1]) : null;
            switch (words[0])
            {
                case "click":
                case "press":
                case "type":
                    if (target == null)
                    {
                        Console.WriteLine("no such object: " + (words.Length > 1 ? words[1] : ""));
                    }
                    else if (words[0] == "click")
                    {
                        UICamera.Click(target);
                    }
                    else if (words[0] == "press")
                    {
                        UICamera.Press(target, true);
                        Player.Frame();
                        UICamera.Press(target, false);
                    }
                    else
                    {
                        UICamera.Type(target, words.Length > 2 ? words[2] : "");
                    }
                    break;
                case "wait":
                    settle = words.Length > 1 ? float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture) : 1f;
                    break;
                case "show":
                    settle = 0f;
                    break;
                default:
                    Console.WriteLine(Usage);
                    settle = 0f;
                    break;
            }
            Player.Run(settle);
            Print();
        }
        return 0;
    }

    static void Print()
    {
        Console.WriteLine("--- screen ---");
        Console.Write(UICamera.Dump());
        Console.WriteLine("--- end ---");
        Console.Out.Flush();
    }
}
