/*
 * Binds three integer shop prices (default 15) under "Items" in the plugin config. The entries
 * exist only after Load runs, and MyContent reads their values.
 */
using BepInEx.Configuration;

namespace MusicalInstruments.Patches
{
  public class Config
  {
    public static ConfigEntry<int> buglePrice;
    public static ConfigEntry<int> banjoPrice;
    public static ConfigEntry<int> tambourinePrice;

    public static void Load()
    {
      buglePrice = MusicalInstrumentsBase.config.Bind("Items", "BuglePrice", 15, "How much does Bugle cost?");
      banjoPrice = MusicalInstrumentsBase.config.Bind("Items", "BanjoPrice", 15, "How much does Banjo cost?");
      tambourinePrice = MusicalInstrumentsBase.config.Bind("Items", "TambourinePrice", 15, "How much does Tambourine cost?");
    }
  }
}
