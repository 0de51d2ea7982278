// Stand-in for the one call of BepInEx's Harmony that Lib.Harmony lacks: it hands on to Lib.Harmony.
namespace HarmonyLib
{
  public static class HarmonyExtensions
  {
    /// <summary>
    /// Patches the methods of the given type that carry Harmony's attributes.
    /// </summary>
    public static void PatchAll(this Harmony harmony, Type type) => harmony.CreateClassProcessor(type).Patch();
  }
}
