using System;
using GameNetcodeStuff;
using LethalLib.Modules;
using MusicalInstruments;
using UnityEngine;

/// <summary>
/// Plays the host's part around the plugin: BepInEx loading it, the game making the local player,
/// and the player's input, one command a line, with one engine frame after each.
/// </summary>
public class Host
{
  public readonly PlayerControllerB player;
  public GrabbableObject held;

  public Host()
  {
    new GameObject().AddComponent<MusicalInstrumentsBase>();
    player = new GameObject().AddComponent<PlayerControllerB>();
    player.gameplayCamera = new GameObject().AddComponent<Camera>();
    GameNetworkManager.Instance.localPlayerController = player;
  }

  public void Run(string line)
  {
    string[] words = line.Trim().Split(' ', 2);
    string command = words[0];
    string argument = words.Length > 1 ? words[1] : "";
    if (held == null && command is "press" or "release" or "q" or "e" or "drop")
    {
      Console.WriteLine("Nothing is held.");
      command = "";
    }
    switch (command)
    {
      case "shop":
        foreach (Items.ShopItem shopItem in Items.shopItems)
        {
          Console.WriteLine($"{shopItem.item.itemName} {shopItem.price}: {shopItem.itemInfo.displayText}");
        }
        break;
      case "buy":
        Items.ShopItem bought = Items.shopItems.Find(s => s.item.itemName == argument);
        if (bought == null)
        {
          Console.WriteLine($"The shop has no {argument}.");
          break;
        }
        // The game spawns a copy, which starts on its first frame before the player grabs it.
        held = UnityEngine.Object.Instantiate(bought.item.spawnPrefab).GetComponent<GrabbableObject>();
        Engine.Frame();
        held.playerHeldBy = player;
        held.isHeld = true;
        held.GrabItem();
        held.EquipItem();
        break;
      case "look":
        float radians = float.Parse(argument) * MathF.PI / 180;
        player.gameplayCamera.transform.forward = new Vector3(0, -MathF.Sin(radians), MathF.Cos(radians));
        break;
      case "press":
      case "release":
        held.ItemActivate(true, command == "press");
        break;
      case "q":
      case "e":
        held.ItemInteractLeftRight(command == "e");
        break;
      case "wait":
        for (int frame = 1; frame < int.Parse(argument); frame++)
        {
          Engine.Frame();
        }
        break;
      case "drop":
        held.DiscardItem();
        held = null;
        break;
      case "":
        break;
      default:
        Console.WriteLine($"Unknown command: {command}");
        break;
    }
    Engine.Frame();
  }
}
