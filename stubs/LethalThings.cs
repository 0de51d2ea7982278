// Stand-in for LethalThings, which can't be had here: its content lists and its transform sync component.
using UnityEngine;

namespace LethalThings
{
  public static class Utilities
  {
    /// <summary>
    /// Nothing here needs setting up before content is added.
    /// </summary>
    public static void Init()
    {
    }
  }

  public static class Content
  {
    public static readonly Dictionary<string, GameObject> Prefabs = new();

    public class CustomItem
    {
      public string name;
      public string itemPath;
      public string infoPath;
      public bool enabled;
      public Action<Item> itemAction;
    }

    public class CustomShopItem : CustomItem
    {
      public int itemPrice;

      /// <summary>
      /// Without an action, the item's action does nothing, so that it can still be called.
      /// </summary>
      public static CustomShopItem Add(string name, string itemPath, string infoPath, int itemPrice, Action<Item> action, bool enabled) =>
        new() { name = name, itemPath = itemPath, infoPath = infoPath, itemPrice = itemPrice, itemAction = action ?? (item => { }), enabled = enabled };
    }
  }
}

namespace LethalThings.MonoBehaviours
{
  public class CustomNetworkTransform : Unity.Netcode.NetworkBehaviour
  {
  }
}
