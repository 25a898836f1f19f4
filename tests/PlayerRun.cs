using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Text;
using Xunit;

// Runs the example player as a user does: a child process with its own data folder, fed commands
// on standard input, against the server stand-in that the tests start on a free port.
public static class Repo
{
    /// <summary>The tests that call the game's classes in this process get a data folder of their own.</summary>
    [ModuleInitializer]
    internal static void GiveThisProcessADataFolder()
    {
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", Directory.CreateTempSubdirectory("engine-").FullName);
    }

    public static readonly string Root = FindRoot();
    static readonly string Config = new DirectoryInfo(AppContext.BaseDirectory).Parent.Name;

    public static string Built(string project, string dll)
    {
        return Path.Combine(Root, project, "bin", Config, "net10.0", dll);
    }

    static string FindRoot()
    {
        DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory);
        while (!File.Exists(Path.Combine(dir.FullName, "Assembly-CSharp.csproj")))
        {
            dir = dir.Parent;
        }
        return dir.FullName;
    }
}

public sealed class Server : IDisposable
{
    static readonly Lazy<Server> shared = new Lazy<Server>(() => new Server());
    public static Server Shared { get { return shared.Value; } }

    readonly Process process;
    public readonly string Proxy;

    Server()
    {
        var info = new ProcessStartInfo("dotnet", "\"" + Repo.Built("stubs/server", "server.dll") + "\" 0")
        {
            RedirectStandardOutput = true,
            UseShellExecute = false,
        };
        process = Process.Start(info);
        string line;
        while ((line = process.StandardOutput.ReadLine()) != null && !line.StartsWith("listening on "))
        {
        }
        Assert.NotNull(line);
        Proxy = line.Substring("listening on ".Length);
        AppDomain.CurrentDomain.ProcessExit += (s, e) => Dispose();
    }

    public void Dispose()
    {
        if (!process.HasExited)
        {
            process.Kill();
        }
    }
}

public sealed class PlayerRun
{
    public readonly string DataFolder = Directory.CreateTempSubdirectory("player-").FullName;
    public string Platform = "Android";
    public string Account;
    /// <summary>More environment for this run, such as LC_ALL or another http_proxy.</summary>
    public readonly Dictionary<string, string> Settings = new Dictionary<string, string>();
    public string Output { get; private set; }

    /// <summary>Runs the player from the scene with the commands, one a line; returns its output.</summary>
    public string Run(string scene, params string[] commands)
    {
        var info = new ProcessStartInfo("dotnet", "\"" + Repo.Built("player", "Player.dll") + "\" " + scene)
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            UseShellExecute = false,
            WorkingDirectory = DataFolder,
        };
        info.Environment["UNITY_PERSISTENT_DATA_PATH"] = DataFolder;
        info.Environment["UNITY_PLATFORM"] = Platform;
        info.Environment["http_proxy"] = Server.Shared.Proxy;
        if (Account != null)
        {
            info.Environment["FB_ACCOUNT"] = Path.Combine(Repo.Root, "stubs", "Facebook", Account);
        }
        foreach (var setting in Settings)
        {
            info.Environment[setting.Key] = setting.Value;
        }
        using Process process = Process.Start(info);
        var error = process.StandardError.ReadToEndAsync();
        var output = process.StandardOutput.ReadToEndAsync();
        process.StandardInput.Write(string.Join("\n", commands) + "\n");
        process.StandardInput.Close();
        Assert.True(process.WaitForExit(120000), "the player did not finish");
        Output = output.Result + error.Result;
        return Output;
    }

    public string File(string relative)
    {
        return Path.Combine(DataFolder, relative);
    }

    /// <summary>Asserts that the output holds each text, in this order.</summary>
    public void InOrder(params string[] texts)
    {
        int at = 0;
        foreach (string text in texts)
        {
            int found = Output.IndexOf(text, at, StringComparison.Ordinal);
            Assert.True(found >= 0, "no '" + text + "' in order in:\n" + Output);
            at = found + text.Length;
        }
    }

    /// <summary>The output lines from the first one that contains the text on.</summary>
    public string After(string text)
    {
        int at = Output.IndexOf(text, StringComparison.Ordinal);
        Assert.True(at >= 0, "no line with '" + text + "' in:\n" + Output);
        return Output.Substring(at);
    }
}
