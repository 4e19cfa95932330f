using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;

// The game's classes keep static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the game's calls and returns what was printed: the SDK stand-ins' calls, the game's logs
/// and the data server's requests.
/// </summary>
internal static class Printed
{
    /// <summary>
    /// Saved data goes to a new folder, and the data server starts on a free loopback port.
    /// </summary>
    [ModuleInitializer]
    internal static void Setup()
    {
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", Directory.CreateTempSubdirectory().FullName);
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        string server = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
        probe.Stop();
        Environment.SetEnvironmentVariable("ANALYSIS_SERVER", server + "user_data_server");
        new Thread(() => DataServer.Main([server])) { IsBackground = true }.Start();
    }

    /// <summary>
    /// Waits up to 5 s for every text in <paramref name="until"/> to be printed.
    /// </summary>
    public static string Run(Action action, params string[] until)
    {
        var text = new StringWriter();
        TextWriter writer = TextWriter.Synchronized(text), console = Console.Out;
        Console.SetOut(writer);
        try
        {
            action();
            for (int i = 0; i < 100 && !until.All(Read(writer, text).Contains); i++)
            {
                Thread.Sleep(50);
            }
            return Read(writer, text);
        }
        finally
        {
            Console.SetOut(console);
        }
    }

    private static string Read(TextWriter writer, StringWriter text)
    {
        lock (writer)
        {
            return text.ToString();
        }
    }
}
