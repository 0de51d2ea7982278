/*
 * Makes a Shovel item that is either a banjo or a melee weapon, depending on a grip mode. Start
 * copies the item properties so this instance can change its own tooltip and hold offsets. It then
 * adds an InstrumentBase set for one-shot, angle-pitched notes, which shares this object's
 * AudioSource. ItemActivate sends a press to the Shovel swing when the grip is on, and to the
 * InstrumentBase when it is off. The left interact key switches the grip. Grabbing always starts
 * in play mode, and dropping switches the grip off.
 */
using GameNetcodeStuff;
using UnityEngine;
using MusicalInstruments;
using MusicalInstruments.Instruments;
using MusicalInstruments.Patches;

namespace MusicalInstruments.Instruments
{
  class Banjo : Shovel
  {
    public override void Start()
    {
      base.Start();
      // Object.Instantiate clones the Item asset, so the tooltip and offset edits below change
      // only this banjo and not the shared asset.
      myItemProperties = Object.Instantiate(itemProperties);
      instrument = gameObject.AddComponent<InstrumentBase>();
      instrument.itemProperties = myItemProperties;
      instrument.grabbable = true;
      instrument.grabbableToEnemies = true;
      instrument.instrumentName = "Banjo";
      instrument.canPlayDifferentNotes = true;
      instrument.canHoldNotes = false;
      instrument.instrumentAudio = GetComponent<AudioSource>();
      instrument.instrumentSound = instrument.instrumentAudio.clip;
      // Called by hand once the fields are set; InstrumentBase.Start reads the AudioSource and
      // clip again from this same GameObject.
      instrument.Start();

      itemProperties = myItemProperties;
      shovelHitForce = 1;
      // The clips come from MyContent.MainAssets, so the bundle must already be loaded when a
      // banjo spawns.
      reelUp = MyContent.MainAssets.LoadAsset<AudioClip>("Assets/Custom/MusicalInstruments/Banjo/Banjo-ReelUp-trimmed.wav");
      hitSFX = new AudioClip[1] { MyContent.MainAssets.LoadAsset<AudioClip>("Assets/Custom/MusicalInstruments/Banjo/Banjo Notes.mp3") };
      shovelAudio = GetComponent<AudioSource>();
    }

    public override void Update()
    {
      base.Update();
      // During each frame of a reel-up, activation is sent again with the button treated as
      // released.
      if (reelingUp)
      {
        ItemActivate(true, false);
      }
    }

    public override void ItemActivate(bool used, bool buttonDown = true)
    {
      if (reelingUp)
      {
        buttonDown = false;
        isHoldingButton = false;
        isHeld = true;
      }

      // Grip on: hit force, sounds and audio source are set again before the Shovel swing runs.
      // Grip off: the press goes to the instrument.
      if (isMordhauGripEnabled)
      {
        shovelHitForce = 1;
        reelUp = MyContent.MainAssets.LoadAsset<AudioClip>("Assets/Custom/MusicalInstruments/Banjo/Banjo-ReelUp-trimmed.wav");
        hitSFX = new AudioClip[1] { MyContent.MainAssets.LoadAsset<AudioClip>("Assets/Custom/MusicalInstruments/Banjo/Banjo Notes.mp3") };
        shovelAudio = GetComponent<AudioSource>();
        base.ItemActivate(used, buttonDown);
      } else
      {
        // The InstrumentBase is never grabbed itself, so it is handed the holder, whose camera
        // sets the note pitch.
        instrument.playerHeldBy = playerHeldBy;
        instrument.ItemActivate(used, buttonDown);
      }
    }

    public override void ItemInteractLeftRight(bool right)
    {
      base.ItemInteractLeftRight(right);
      // Only the left direction toggles the grip; the base call still runs for both directions.
      if (!right)
      {
        MusicalInstrumentsBase.mls.LogInfo("Toggle grip");
        ToggleMordhauGrip();
      }
    }

    public void ToggleMordhauGrip()
    {
      // Switching the grip off turns the InstrumentBase back on. Switching it on disables it,
      // which stops its Update while the banjo is used for swinging.
      if (isMordhauGripEnabled)
      {
        instrument.enabled = true;
        myItemProperties.toolTips[0] = "Play note : [LMB]";
        SetControlTipsForItem();
        myItemProperties.positionOffset = new Vector3(0f, 0.3f, 0.3f);
        myItemProperties.rotationOffset = new Vector3(0f, -90f, 120f);
        MusicalInstrumentsBase.mls.LogInfo("Mordhau grip : off");
        isMordhauGripEnabled = false;
      }
      else
      {
        instrument.enabled = false;
        myItemProperties.toolTips[0] = "Swing : [LMB]";
        SetControlTipsForItem();
        myItemProperties.positionOffset = new Vector3(-.1f, 0f, -.7f);
        myItemProperties.rotationOffset = new Vector3(0f, -90f, -100f);
        MusicalInstrumentsBase.mls.LogInfo("Mordhau grip : activated");
        isMordhauGripEnabled = true;
      }
    }

    public override void EquipItem()
    {
      base.EquipItem();
      // Flags the equipped item as using the left/right interact keys, which drive the grip
      // toggle.
      playerHeldBy.equippedUsableItemQE = true;
    }

    public override void DiscardItem()
    {
      base.DiscardItem();
      // Leaves the item in play mode when dropped.
      if (isMordhauGripEnabled)
      {
        ToggleMordhauGrip();
      }
      isHeld = false;
    }

    public override void GrabItem()
    {
      // Does the same as the grip-off branch of ToggleMordhauGrip, without logging, so every new
      // holder starts in play mode.
      base.GrabItem();
      isHeld = true;
      isMordhauGripEnabled = false;
      instrument.enabled = true;
      myItemProperties.toolTips[0] = "Play note : [LMB]";
      SetControlTipsForItem();
      myItemProperties.positionOffset = new Vector3(0f, 0.3f, 0.3f);
      myItemProperties.rotationOffset = new Vector3(0f, -90f, 120f);
    }

    InstrumentBase instrument;
    private bool isMordhauGripEnabled = false;
    Item myItemProperties;
  }
}
