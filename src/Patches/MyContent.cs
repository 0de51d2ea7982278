/*
 * Loads the "instruments" asset bundle from the plugin's folder and registers three shop items.
 * For each enabled item, it loads the Item asset, gives the spawn prefab a NetworkTransform if it
 * lacks one, and picks the instrument script from the item's name. It then registers the prefab
 * for networking and lists it in the shop. MainAssets stays loaded for later use, for example by
 * Banjo.Start.
 */
using System.Collections.Generic;
using System.Reflection;
using System.IO;
using LethalThings;
using LethalThings.MonoBehaviours;
using UnityEngine;
using Unity.Netcode.Components;
using LethalLib.Modules;
using MusicalInstruments.Instruments;

namespace MusicalInstruments.Patches
{

  public class MyContent
  {
    public static UnityEngine.AssetBundle MainAssets = null!;
    public static List<LethalThings.Content.CustomItem> customItems;

    public static void TryLoadAssets()
    {
      // The bundle is loaded only once; later calls reuse MainAssets.
      if (MainAssets == null)
      {
        // The bundle file must sit in the same folder as this plugin's assembly.
        string assemblyLocation = Assembly.GetExecutingAssembly().Location;
        string parentDirectory = Path.GetDirectoryName(assemblyLocation);
        MainAssets = AssetBundle.LoadFromFile(Path.Combine(parentDirectory, "instruments"));
        MusicalInstrumentsBase.mls.LogInfo("Loaded asset bundle");
      }
    }

    public static void Load()
    {
      TryLoadAssets();
      // Each entry takes a name, the Item asset path, the terminal info asset path and the
      // configured price.
      customItems = new List<LethalThings.Content.CustomItem>()
      {
        LethalThings.Content.CustomShopItem.Add(
          "Bugle",
          "Assets/Custom/MusicalInstruments/Bugle/Bugle.asset",
          "Assets/Custom/MusicalInstruments/Bugle/BugleInfo.asset",
          Config.buglePrice.Value,
          null,
          true
        ),
        LethalThings.Content.CustomShopItem.Add(
          "Banjo",
          "Assets/Custom/MusicalInstruments/Banjo/Banjo.asset",
          "Assets/Custom/MusicalInstruments/Banjo/BanjoInfo.asset",
          Config.banjoPrice.Value,
          null,
          true
        ),
        LethalThings.Content.CustomShopItem.Add(
          "Tambourine",
          "Assets/Custom/MusicalInstruments/Tambourine/Tambourine.asset",
          "Assets/Custom/MusicalInstruments/Tambourine/TambourineInfo.asset",
          Config.tambourinePrice.Value,
          null,
          true
        )
      };

      foreach (LethalThings.Content.CustomItem item in customItems)
      {
        if (item.enabled)
        {
          Item loadedItem = MainAssets.LoadAsset<Item>(item.itemPath);

          // A NetworkTransform is added only when neither transform kind is present, with position
          // and scale sync turned off.
          if ((loadedItem.spawnPrefab.GetComponent<NetworkTransform>() == null) && (loadedItem.spawnPrefab.GetComponent<CustomNetworkTransform>() == null))
          {
            NetworkTransform transform = loadedItem.spawnPrefab.AddComponent<NetworkTransform>();
            transform.SlerpPosition = false;
            transform.Interpolate = false;
            transform.SyncPositionX = false;
            transform.SyncPositionY = false;
            transform.SyncPositionZ = false;
            transform.SyncScaleX = false;
            transform.SyncScaleY = false;
            transform.SyncScaleZ = false;
            transform.UseHalfFloatPrecision = true;
          }
          // The asset's itemName chooses the script; a name that matches none of these gets no
          // script here.
          if (loadedItem.itemName.Equals("Bugle"))
          {
            var instrumentScript = loadedItem.spawnPrefab.AddComponent<InstrumentBase>();
            instrumentScript.itemProperties = loadedItem;
            instrumentScript.grabbable = true;
            instrumentScript.grabbableToEnemies = true;
            instrumentScript.instrumentName = "Bugle";
            instrumentScript.canPlayDifferentNotes = true;
            instrumentScript.canHoldNotes = true;
          } else if (loadedItem.itemName.Equals("Banjo"))
          {
            // The Banjo sets up its own InstrumentBase in Start, so only the grab flags are set
            // here.
            var banjoScript = loadedItem.spawnPrefab.AddComponent<Banjo>();
            banjoScript.itemProperties = loadedItem;
            banjoScript.grabbable = true;
            banjoScript.grabbableToEnemies = true;
          } else if (loadedItem.itemName.Equals("Tambourine"))
          {
            var tamborineScript = loadedItem.spawnPrefab.AddComponent<InstrumentBase>();
            tamborineScript.itemProperties = loadedItem;
            tamborineScript.grabbable = true;
            tamborineScript.grabbableToEnemies = true;
            tamborineScript.instrumentName = "Tambourine";
            // Tambourine plays one-shots at the clip's fixed pitch.
            tamborineScript.canPlayDifferentNotes = false;
            tamborineScript.canHoldNotes = false;
          }
          
          LethalThings.Content.Prefabs.Add(item.name, loadedItem.spawnPrefab);
          // The prefab now has its script and transform, so it is registered with the network
          // after they are added.
          NetworkPrefabs.RegisterNetworkPrefab(loadedItem.spawnPrefab);
          item.itemAction(loadedItem);

          // Only CustomShopItem entries get a terminal info node and a shop listing at their
          // configured price.
          if (item is LethalThings.Content.CustomShopItem customShopItem)
          {
            TerminalNode info = MainAssets.LoadAsset<TerminalNode>(item.infoPath);
            MusicalInstrumentsBase.mls.LogInfo($"Registering shop item {item.name} with price {customShopItem.itemPrice}");
            Items.RegisterShopItem(loadedItem, null, null, info, customShopItem.itemPrice);
          }
        }
      }
      MusicalInstrumentsBase.mls.LogInfo("Musical Instruments loaded!");
    }
  }
}
