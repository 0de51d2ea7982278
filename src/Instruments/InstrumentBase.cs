/*
 * Plays an instrument's AudioSource clip when the item is activated. Two flags choose how.
 * canPlayDifferentNotes sets the pitch from how far the holder's camera looks up or down.
 * canHoldNotes plays the source for as long as the button is held and fades it on release;
 * otherwise each press fires a one-shot. Every note is also sent to walkie-talkies and made
 * audible as noise. The notesPlayed counter is shared by ItemActivate and StopAudio, so a new note
 * cancels a fade that is still running.
 */
using System.Collections;
using GameNetcodeStuff;
using UnityEngine;

namespace MusicalInstruments.Instruments
{
  class InstrumentBase : GrabbableObject
  {
    public string instrumentName;
    public AudioSource instrumentAudio;
    public AudioClip instrumentSound;
    public float pitch;
    public bool canPlayDifferentNotes;
    public bool canHoldNotes;
    private int notesPlayed;

    public override void ItemActivate(bool used, bool buttonDown = true)
    {
      base.ItemActivate(used, buttonDown);
      // On release, hold-type instruments fade out and other instruments do nothing.
      if (!buttonDown)
      {
        if (canHoldNotes)
        {
          StartCoroutine("StopAudio");
        }
        return;
      }

      if (GameNetworkManager.Instance.localPlayerController == null)
      {
        return;
      }

      if (canPlayDifferentNotes)
      {
        Transform gameplayCameraTransform = playerHeldBy.gameplayCamera.transform;
        Vector3 cameraForwardXZ = gameplayCameraTransform.forward;
        cameraForwardXZ.y = 0;
        cameraForwardXZ.Normalize();
        // Signed angle from the flat forward to the real forward around the camera's right axis:
        // positive when looking down, negative when looking up.
        float angle = Vector3.SignedAngle(cameraForwardXZ, gameplayCameraTransform.forward.normalized, gameplayCameraTransform.right);
        // Level gives 1. Looking 45° down gives 1/1.5 ≈ 0.67. Looking 45° up gives 1/0.5 = 2,
        // which is clamped to 1.5.
        pitch = 1f / (angle / 90 + 1);
        instrumentAudio.pitch = Mathf.Clamp(pitch, 0.2f, 1.5f);
      }

      if (canHoldNotes)
      {
        // The new count makes any earlier StopAudio leave its loop without stopping this note.
        notesPlayed++;
        instrumentAudio.Play();
        WalkieTalkie.TransmitOneShotAudio(instrumentAudio, instrumentSound);
        RoundManager.Instance.PlayAudibleNoise(base.transform.position, 10f, 0.5f);
      } else
      {
        instrumentAudio.PlayOneShot(instrumentSound);
        WalkieTalkie.TransmitOneShotAudio(instrumentAudio, instrumentSound);
        RoundManager.Instance.PlayAudibleNoise(base.transform.position, 10f, 0.5f);
      }
    }
    public IEnumerator StopAudio()
    {
      float startVolume = instrumentAudio.volume;
      int note = notesPlayed;
      while (instrumentAudio.volume > 0 && note == notesPlayed)
      {
        // Fades linearly to zero in about 0.1 s. For example, volume 1 at 60 fps drops about 0.167
        // per frame.
        instrumentAudio.volume -= startVolume * Time.deltaTime / 0.1f;
        yield return null;
      }
      if (note == notesPlayed)
      {
        instrumentAudio.Stop();
      }
      // The volume is restored in every case, so the next note starts at full level.
      instrumentAudio.volume = startVolume;
    }

    public override void Update()
    {
      // On a Banjo the component shares its object with a Shovel, and the instrument's own Update
      // is skipped.
      if (gameObject.GetComponent<Shovel>() == true)
      {
        return;
      }
      base.Update();
      // Held notes are retuned every frame from the current camera angle while they sound.
      if (instrumentAudio.isPlaying && canPlayDifferentNotes && canHoldNotes && isHeld)
      {
        Transform gameplayCameraTransform = playerHeldBy.gameplayCamera.transform;
        Vector3 cameraForwardXZ = gameplayCameraTransform.forward;
        cameraForwardXZ.y = 0;
        cameraForwardXZ.Normalize();
        float angle = Vector3.SignedAngle(cameraForwardXZ, gameplayCameraTransform.forward.normalized, gameplayCameraTransform.right);
        pitch = 1f / (angle / 90 + 1);
        instrumentAudio.pitch = Mathf.Clamp(pitch, 0.2f, 1.5f);
      }
    }

    public override void Start()
    {
      base.Start();
      instrumentAudio = GetComponent<AudioSource>();
      instrumentSound = instrumentAudio.clip;
    }

    public override void DiscardItem()
    {
      base.DiscardItem();
      isHeld = false;
      // Clears the holder, because ItemActivate and Update read its camera.
      playerHeldBy = null;
    }
  }
}
