// Stand-in for the game's own classes that the plugin builds on, which can't be had here: only the
// members that the plugin uses, and no game logic beyond a shovel's swing. What a player would hear
// or see is printed.
using Unity.Netcode;
using UnityEngine;

public class Item : ScriptableObject
{
  public string itemName;
  public GameObject spawnPrefab;
  public string[] toolTips;
  public Vector3 positionOffset;
  public Vector3 rotationOffset;
}

public class TerminalNode : ScriptableObject
{
  public string displayText;
}

public class GrabbableObject : NetworkBehaviour
{
  public Item itemProperties;
  public bool grabbable;
  public bool grabbableToEnemies;
  public bool isHeld;
  public bool isHoldingButton;
  public GameNetcodeStuff.PlayerControllerB playerHeldBy;

  public virtual void Start()
  {
  }

  public virtual void Update()
  {
  }

  public virtual void ItemActivate(bool used, bool buttonDown = true)
  {
  }

  public virtual void ItemInteractLeftRight(bool right)
  {
  }

  public virtual void EquipItem()
  {
  }

  public virtual void GrabItem()
  {
  }

  public virtual void DiscardItem()
  {
  }

  public void SetControlTipsForItem() => Console.WriteLine("tips: " + string.Join(" | ", itemProperties.toolTips));
}

public class Shovel : GrabbableObject
{
  public bool reelingUp;
  public int shovelHitForce = 1;
  public AudioClip reelUp;
  public AudioClip[] hitSFX;
  public AudioSource shovelAudio;

  /// <summary>
  /// A press winds the swing up; a release while it winds up swings through.
  /// </summary>
  public override void ItemActivate(bool used, bool buttonDown = true)
  {
    if (buttonDown && !reelingUp)
    {
      reelingUp = true;
      shovelAudio.PlayOneShot(reelUp);
    }
    else if (!buttonDown && reelingUp)
    {
      reelingUp = false;
      shovelAudio.PlayOneShot(hitSFX[0]);
      Console.WriteLine($"swing hits with force {shovelHitForce}");
    }
  }
}

public class WalkieTalkie
{
  public static void TransmitOneShotAudio(AudioSource audioSource, AudioClip clip) => Console.WriteLine($"walkie-talkies transmit {clip.name}");
}

public class RoundManager
{
  public static RoundManager Instance { get; } = new();

  public void PlayAudibleNoise(Vector3 noisePosition, float noiseRange, float noiseLoudness) =>
    Console.WriteLine($"noise of range {noiseRange} and loudness {noiseLoudness}");
}

public class GameNetworkManager
{
  public static GameNetworkManager Instance { get; } = new();

  public GameNetcodeStuff.PlayerControllerB localPlayerController;
}

namespace GameNetcodeStuff
{
  public class PlayerControllerB : NetworkBehaviour
  {
    public Camera gameplayCamera;
    public bool equippedUsableItemQE;
  }
}
