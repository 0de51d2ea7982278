// Stand-in for LethalLib's modules, which can't be had here: the network's prefabs and the shop.
using UnityEngine;

namespace LethalLib.Modules
{
  public static class NetworkPrefabs
  {
    /// <summary>
    /// The prefabs that the network may spawn.
    /// </summary>
    public static readonly List<GameObject> prefabs = new();

    public static void RegisterNetworkPrefab(GameObject prefab) => prefabs.Add(prefab);
  }

  public static class Items
  {
    public class ShopItem
    {
      public Item item;
      public TerminalNode itemInfo;
      public int price;
    }

    public static readonly List<ShopItem> shopItems = new();

    public static void RegisterShopItem(Item shopItem, TerminalNode buyNode1, TerminalNode buyNode2, TerminalNode itemInfo, int price) =>
      shopItems.Add(new ShopItem { item = shopItem, itemInfo = itemInfo, price = price });
  }
}
