// The harness of the job tests: the game-server stand-in in-process on free loopback ports, and the
// game as the host runs it (a child process with its own PlayerPrefs file), driven by the host's
// typed commands. Every command returns the screen the host printed after it.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using GameServer;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class GameRun : IDisposable
{
    /// <summary>Where windows are, as the screen prints paths.</summary>
    public const string Windows = "UIRoot/Camera/UIScaleRoot/";
    public const string Login = Windows + "LoginWindow/login/";
    public const string CreateRole = Windows + "LoginWindow/CreatRolePanel/";
    public const string Town = Windows + "MainTownWindow/";
    public const string Bar = Windows + "MainWindow/Common/";
    public const string Tip = "UIRoot/Camera/Tips/msgLable";
    public const string Confirm = "ConfirmBox(Clone)/Type_OK_Cancel/Confirm";

    readonly bool m_ownsServer;
    readonly Process m_host;
    readonly BlockingCollection<string> m_out = new BlockingCollection<string>();

    public readonly StandInServer Server;

    /// <summary>The game's PlayerPrefs file (deleted at the end).</summary>
    public readonly string Prefs = Path.Combine(Path.GetTempPath(), "gamerun-" + Guid.NewGuid().ToString("N") + ".prefs");

    /// <summary>The console lines the game printed that are not screens (logs, tips as "Tips: ...").</summary>
    public readonly StringBuilder Log = new StringBuilder();

    /// <summary>The last screen printed.</summary>
    public string Screen { get; private set; }

    /// <summary>The account this game last logged in with.</summary>
    public string Account { get; private set; }

    /// <summary>A new server stand-in and the game started against it, with more host options if given (e.g. "--bundles").</summary>
    public GameRun(params string[] hostArgs) : this(null, hostArgs)
    {
    }

    GameRun(StandInServer server, string[] hostArgs)
    {
        m_ownsServer = server == null;
        Server = server ?? new StandInServer(0, 0);
        if (m_ownsServer)
        {
            // Idle fights pay only where a test asks, so the gold and exp the tests count stay put.
            Server.World.IdlePays = false;
            Server.Start();
        }
        ProcessStartInfo start = new ProcessStartInfo("dotnet")
        {
            WorkingDirectory = AppContext.BaseDirectory,
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
        };
        start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "host.dll"));
        start.ArgumentList.Add("--server-list");
        start.ArgumentList.Add("http://127.0.0.1:" + Server.HttpPort + "/servers.json");
        start.ArgumentList.Add("--prefs");
        start.ArgumentList.Add(Prefs);
        foreach (string arg in hostArgs)
        {
            start.ArgumentList.Add(arg);
        }
        m_host = Process.Start(start);
        m_host.OutputDataReceived += (s, e) => { if (e.Data != null) m_out.Add(e.Data); else m_out.CompleteAdding(); };
        m_host.ErrorDataReceived += (s, e) => { if (e.Data != null) lock (Log) Log.AppendLine(e.Data); };
        m_host.BeginOutputReadLine();
        m_host.BeginErrorReadLine();
        string missing = null;
        Screen = ReadScreen(ref missing);
    }

    /// <summary>A new game logged in as account (its role named as the account in capitals) that has
    /// clicked path; with prepare, the server has the role already and prepare changes it first.</summary>
    public static GameRun Open(string account, string path, Action<Role> prepare = null)
    {
        GameRun run = new GameRun();
        if (prepare != null)
        {
            Role role = run.AddRole(account, account.ToUpper());
            run.InWorld(() => prepare(role));
        }
        run.LoginAs(account, account.ToUpper());
        run.Click(path);
        return run;
    }

    /// <summary>A second game (another device) against the same server.</summary>
    public GameRun Another()
    {
        return new GameRun(Server, new string[0]);
    }

    public World World
    {
        get { return Server.World; }
    }

    /// <summary>This game's role on the server (null before it has one).</summary>
    public Role Role
    {
        get { lock (World) return Account != null && World.Accounts.ContainsKey(Account) ? World.Accounts[Account].Role : null; }
    }

    /// <summary>Runs change under the world's lock, as the server runs a request (pushes included).</summary>
    public void InWorld(Action change)
    {
        lock (World)
        {
            change();
        }
    }

    /// <summary>A role the server already has, as if the account had played before.</summary>
    public Role AddRole(string account, string name, byte career = 1, byte sex = 1)
    {
        lock (World)
        {
            Account known = new Account { Name = account };
            World.Accounts[account] = known;
            known.Role = World.CreateRole(name, career, sex);
            return known.Role;
        }
    }

    /// <summary>Types one host command and returns the screen printed after it.</summary>
    public string Send(string command)
    {
        m_host.StandardInput.WriteLine(command);
        m_host.StandardInput.Flush();
        string missing = null;
        Screen = ReadScreen(ref missing);
        Assert.True(missing == null, command + ": " + missing);
        return Screen;
    }

    public string Click(string path)
    {
        return Send("click " + path);
    }

    public string Type(string path, string text)
    {
        return Send("type " + path + " " + text);
    }

    /// <summary>Clicks the first object whose screen line ends with shows (e.g. "IconBtn sprite=item_10002").</summary>
    public void ClickShowing(string shows)
    {
        string line = Screen.Split('\n').Select(l => l.TrimEnd()).FirstOrDefault(l => l.EndsWith(shows));
        Assert.True(line != null, "nothing shows " + shows + ":\n" + Screen);
        Click(line.Split(' ')[0]);
    }

    public bool Shows(string text)
    {
        return Screen.Contains(text);
    }

    /// <summary>Lets the game run until the screen shows text; fails after the timeout.</summary>
    public string WaitFor(string text, float timeoutSeconds = 20f)
    {
        Stopwatch clock = Stopwatch.StartNew();
        while (!Shows(text))
        {
            Assert.True(clock.Elapsed.TotalSeconds < timeoutSeconds, "the screen never showed " + text + ":\n" + Screen + "\n" + LogText());
            Send("wait 0.5");
        }
        return Screen;
    }

    /// <summary>Picks the first server of the list, types the account and starts; returns once the
    /// main town or the role creation shows.</summary>
    public void Enter(string account)
    {
        Account = account;
        WaitFor(Login + "SelectedSerPanel/BeginBtn");
        Click(Login + "SelectedSerPanel/ChoseSerBtn");
        Click(FirstLine(Login + "ServerListPanel/ScrollView/grid/GroupItem"));
        Click(FirstLine(Login + "ServerListPanel/ScrollView/grid/ServerListItem"));
        Click(Login + "SelectedSerPanel/BeginBtn");
        Type(Login + "AccountPanel/accountInput", account);
        Click(Login + "AccountPanel/StarBtn");
        Stopwatch clock = Stopwatch.StartNew();
        while (!Shows(Town) && !Shows(CreateRole))
        {
            Assert.True(clock.Elapsed.TotalSeconds < 20, "no town and no role creation:\n" + Screen + "\n" + LogText());
            Send("wait 0.5");
        }
    }

    /// <summary>Logs in as a player would; a new account creates the role roleName (the first
    /// class offered) first. Returns once the main town shows the role's name.</summary>
    public void LoginAs(string account, string roleName)
    {
        Enter(account);
        if (Shows(CreateRole))
        {
            Type(CreateRole + "NameInput", roleName);
            Click(CreateRole + "CreatBtn");
        }
        WaitFor(Town + "PlayerInfo/nameLabel label=\"" + roleName + "\"");
    }

    /// <summary>The first screen line that starts with prefix (a path, then what it shows); null if none.</summary>
    public string Line(string prefix)
    {
        return Screen.Split('\n').FirstOrDefault(l => l.StartsWith(prefix));
    }

    /// <summary>The path of the first screen line that starts with prefix.</summary>
    public string FirstLine(string prefix)
    {
        string line = Line(prefix);
        Assert.True(line != null, "nothing at " + prefix + ":\n" + Screen);
        return line.Split(' ')[0];
    }

    /// <summary>The text of the label at path on the screen.</summary>
    public string Label(string path)
    {
        string line = Line(path + " label=\"");
        Assert.True(line != null, "no label at " + path + ":\n" + Screen);
        return line.Substring(path.Length + 8).TrimEnd().TrimEnd('"');
    }

    public string LogText()
    {
        lock (Log)
        {
            return Log.ToString();
        }
    }

    /// <summary>Reads up to the next screen; missing gets the host's "no such object" line.</summary>
    string ReadScreen(ref string missing)
    {
        StringBuilder screen = null;
        string line;
        while (m_out.TryTake(out line, TimeSpan.FromSeconds(60)))
        {
            if (line == "--- screen ---")
            {
                screen = new StringBuilder();
            }
            else if (line == "--- end ---" && screen != null)
            {
                return screen.ToString();
            }
            else if (screen != null)
            {
                screen.AppendLine(line);
            }
            else if (line.StartsWith("no such object"))
            {
                missing = line;
            }
            else
            {
                lock (Log) Log.AppendLine(line);
            }
        }
        throw new InvalidOperationException("the game printed no screen:\n" + LogText());
    }

    public void Dispose()
    {
        try
        {
            if (!m_host.HasExited)
            {
                m_host.StandardInput.WriteLine("quit");
                m_host.StandardInput.Flush();
            }
        }
        catch (IOException)
        {
        }
        if (!m_host.WaitForExit(10000))
        {
            m_host.Kill(true);
        }
        m_host.Dispose();
        if (m_ownsServer)
        {
            Server.Stop();
        }
        File.Delete(Prefs);
    }
}
