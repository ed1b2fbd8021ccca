using System.Text;
using BepInEx;
using CretaceousCreatures;
using Xunit;

// The game loads the plug-in once a process, so the tests share one, loaded as host/ loads it from
// a config folder that holds one spawn setting.
public class PluginFixture
{
    private readonly StringBuilder log = new StringBuilder();

    public PluginFixture()
    {
        var gameFolder = Directory.CreateTempSubdirectory("CretaceousCreatures").FullName;
        Directory.SetCurrentDirectory(gameFolder);
        Directory.CreateDirectory("BepInEx/config");
        File.WriteAllText("BepInEx/config/cytelor.CretaceousCreatures.cfg", "[Dino2_miratix]\nSpawnChance = 50\n");
        Console.SetOut(TextWriter.Synchronized(new StringWriter(log)));
        Plugin = Host.Load();
    }

    public CretaceousCreaturesPlugin Plugin { get; }

    public string ConfigPath => Plugin.Config.ConfigFilePath;

    public int LogLength
    {
        get { lock (log) return log.Length; }
    }

    public string LogSince(int start)
    {
        lock (log) return log.ToString(start, log.Length - start);
    }

    // Runs the host's main loop until the condition holds or the time is up.
    public bool RunMainLoop(Func<bool> until, int milliseconds = 10000)
    {
        var deadline = DateTime.UtcNow.AddMilliseconds(milliseconds);
        while (DateTime.UtcNow < deadline)
        {
            ThreadingHelper.SynchronizingObject.Update();
            if (until())
            {
                return true;
            }
            Thread.Sleep(20);
        }
        return false;
    }
}

[CollectionDefinition("Plug-in")]
public class PluginCollection : ICollectionFixture<PluginFixture>
{
}
