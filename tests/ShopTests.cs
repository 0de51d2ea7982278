/*
 * Checks what loading the plugin left in the shop, the network's prefab list and the asset bundle,
 * without buying anything. The prices show the config file at work: Banjo's 40 was written by Game
 * before loading, while Bugle's and Tambourine's 15 are defaults that Bind wrote back to the file.
 */
using LethalLib.Modules;
using MusicalInstruments.Instruments;
using MusicalInstruments.Patches;
using Unity.Netcode.Components;
using Xunit;

[Collection("Game")]
public class ShopTests
{
  private readonly Game game;

  public ShopTests(Game game)
  {
    this.game = game;
  }

  [Fact]
  public void ShopSellsEachInstrumentWithItsInfoAtThePriceOnFile()
  {
    Assert.Equal(new[] { "Bugle 15", "Banjo 40", "Tambourine 15" }, Items.shopItems.Select(s => $"{s.item.itemName} {s.price}"));
    Assert.All(Items.shopItems, s => Assert.NotEmpty(s.itemInfo.displayText));
    string config = File.ReadAllText(Game.ConfigPath);
    Assert.Contains("BuglePrice = 15", config);
    Assert.Contains("TambourinePrice = 15", config);
  }

  [Fact]
  public void EachPrefabIsRegisteredWithItsScriptAndAnUnsyncedTransform()
  {
    foreach (Items.ShopItem shopItem in Items.shopItems)
    {
      var prefab = shopItem.item.spawnPrefab;
      Assert.Contains(prefab, NetworkPrefabs.prefabs);
      NetworkTransform sync = prefab.GetComponent<NetworkTransform>();
      // NetworkTransform starts with every sync flag true, so all six false means the plugin
      // turned them off.
      Assert.False(sync.SyncPositionX || sync.SyncPositionY || sync.SyncPositionZ || sync.SyncScaleX || sync.SyncScaleY || sync.SyncScaleZ);
    }
    // Indexes 0 to 2 follow the shop order asserted in the first test.
    InstrumentBase bugle = Items.shopItems[0].item.spawnPrefab.GetComponent<InstrumentBase>();
    Assert.True(bugle.canPlayDifferentNotes && bugle.canHoldNotes);
    Assert.NotNull(Items.shopItems[1].item.spawnPrefab.GetComponent<Banjo>());
    InstrumentBase tambourine = Items.shopItems[2].item.spawnPrefab.GetComponent<InstrumentBase>();
    Assert.False(tambourine.canPlayDifferentNotes || tambourine.canHoldNotes);
  }

  [Fact]
  public void TheBundleLoadsOnce()
  {
    var bundle = MyContent.MainAssets;
    // A second load keeps the first bundle rather than replacing it.
    MyContent.TryLoadAssets();
    Assert.Same(bundle, MyContent.MainAssets);
  }
}
