/*
 * BepInEx plugin entry point. Awake creates the shared logger and config, then runs the loading
 * steps in order and applies Harmony patches.
 */
using BepInEx;
using BepInEx.Configuration;
using BepInEx.Logging;
using HarmonyLib;
using LethalThings;

namespace MusicalInstruments
{
  [BepInPlugin(modGUID, modName, modVersion)]
  public class MusicalInstrumentsBase : BaseUnityPlugin
  {
    private const string modGUID = "selroRex.MusicalInstruments";
    private const string modName = "Musical Instruments";
    private const string modVersion = "1.0.0";
    private readonly Harmony harmony = new(modGUID);
    private static MusicalInstrumentsBase Instance;
    public static ManualLogSource mls;
    public static ConfigFile config;

    private void Awake()
        {
            // Only the first plugin instance is kept as Instance.
            if (Instance == null)
            {
                Instance = this;
            }
            mls = BepInEx.Logging.Logger.CreateLogSource(modGUID);
            mls.LogInfo(modName + " Mod is ready to go!");
            config = Config;
            Utilities.Init();
            // Config must load before MyContent, which reads the prices while registering shop
            // items.
            Patches.Config.Load();
            Patches.MyContent.Load();
            harmony.PatchAll(typeof(MusicalInstrumentsBase));
        }
    }
}
