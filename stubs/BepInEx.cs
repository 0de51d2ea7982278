// Stand-in for BepInEx, the plugin loader, which can't run here: the plugin attribute, the plugin's
// config file and its log.
using System.Globalization;
using System.Reflection;
using UnityEngine;

namespace BepInEx
{
  public class BepInPlugin : Attribute
  {
    public BepInPlugin(string GUID, string Name, string Version)
    {
      this.GUID = GUID;
    }

    public string GUID { get; }
  }

  public class BaseUnityPlugin : MonoBehaviour
  {
    /// <summary>
    /// BepInEx/config/GUID.cfg under the game's folder, which here is the running program's.
    /// </summary>
    protected BaseUnityPlugin()
    {
      string guid = GetType().GetCustomAttribute<BepInPlugin>().GUID;
      Config = new Configuration.ConfigFile(Path.Combine(AppContext.BaseDirectory, "BepInEx", "config", guid + ".cfg"));
    }

    public Configuration.ConfigFile Config { get; }
  }
}

namespace BepInEx.Configuration
{
  public class ConfigFile
  {
    private readonly string path;

    public ConfigFile(string path)
    {
      this.path = path;
      Directory.CreateDirectory(Path.GetDirectoryName(path));
    }

    /// <summary>
    /// Reads "key = value" under [section]; where the entry is absent, writes it with its default and
    /// description, so that a later edit of the file is what is read.
    /// </summary>
    public ConfigEntry<T> Bind<T>(string section, string key, T defaultValue, string description)
    {
      List<string> lines = File.Exists(path) ? File.ReadAllLines(path).ToList() : new();
      int start = lines.IndexOf($"[{section}]");
      if (start < 0)
      {
        lines.Add($"[{section}]");
        start = lines.Count - 1;
      }
      int end = start + 1;
      for (; end < lines.Count && !lines[end].StartsWith('['); end++)
      {
        string[] pair = lines[end].Split('=', 2);
        if (pair.Length == 2 && pair[0].Trim() == key)
        {
          return new ConfigEntry<T> { Value = (T)Convert.ChangeType(pair[1].Trim(), typeof(T), CultureInfo.InvariantCulture) };
        }
      }
      lines.InsertRange(end, new[] { $"## {description}", $"{key} = {defaultValue}" });
      File.WriteAllLines(path, lines);
      return new ConfigEntry<T> { Value = defaultValue };
    }
  }

  public class ConfigEntry<T>
  {
    public T Value { get; set; }
  }
}

namespace BepInEx.Logging
{
  public static class Logger
  {
    public static ManualLogSource CreateLogSource(string sourceName) => new(sourceName);
  }

  public class ManualLogSource
  {
    private readonly string sourceName;

    public ManualLogSource(string sourceName)
    {
      this.sourceName = sourceName;
    }

    public void LogInfo(object data) => Console.WriteLine($"[Info   :{sourceName}] {data}");
  }
}
