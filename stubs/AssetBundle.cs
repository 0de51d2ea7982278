// Stand-in for Unity's AssetBundle, part of the Unity stand-in. The bundle file here is text: a line
// "Type path" starts each asset, and each indented line "field = value" under it sets one of its
// fields; on a prefab, "Component" adds a component and "Component.field = value" sets its field.
// A value that is another asset's path holds that asset, and tips are parted by " | ".
using System.Globalization;
using System.Reflection;

namespace UnityEngine
{
  public class AssetBundle : Object
  {
    private readonly Dictionary<string, (string type, List<string> fields)> entries = new();
    private readonly Dictionary<string, Object> loaded = new();

    public static AssetBundle LoadFromFile(string path)
    {
      AssetBundle bundle = new();
      List<string> fields = null;
      foreach (string line in File.ReadLines(path).Where(l => l.Trim().Length > 0 && !l.StartsWith('#')))
      {
        if (char.IsWhiteSpace(line[0]))
        {
          fields.Add(line.Trim());
          continue;
        }
        string[] header = line.Split(' ', 2);
        bundle.entries[header[1]] = (header[0], fields = new List<string>());
      }
      return bundle;
    }

    /// <summary>
    /// Builds the asset on its first load and gives the same object after that; null where the
    /// bundle has no such asset, as Unity does.
    /// </summary>
    public T LoadAsset<T>(string name) where T : Object
    {
      if (!loaded.ContainsKey(name) && entries.TryGetValue(name, out var entry))
      {
        Object asset = (Object)Activator.CreateInstance(TypeNamed(entry.type));
        asset.name = Path.GetFileNameWithoutExtension(name);
        loaded[name] = asset;
        if (asset is GameObject prefab)
        {
          GameObject.scene.Remove(prefab);
        }
        foreach (string line in entry.fields)
        {
          string[] pair = line.Split(" = ", 2);
          object target = asset;
          string field = pair[0];
          if (asset is GameObject owner)
          {
            string[] part = pair[0].Split('.');
            target = owner.components.Find(c => c.GetType().Name == part[0]) ?? owner.AddComponent(TypeNamed(part[0]));
            if (part.Length == 1)
            {
              continue;
            }
            field = part[1];
          }
          FieldInfo info = target.GetType().GetField(field);
          info.SetValue(target, info.FieldType == typeof(string[]) ? pair[1].Split(" | ")
            : typeof(Object).IsAssignableFrom(info.FieldType) ? LoadAsset<Object>(pair[1])
            : Convert.ChangeType(pair[1], info.FieldType, CultureInfo.InvariantCulture));
        }
      }
      return loaded.GetValueOrDefault(name) as T;
    }

    private static Type TypeNamed(string name) => typeof(Object).Assembly.GetTypes().First(t => t.Name == name);
  }
}
