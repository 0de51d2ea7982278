/*
 * Plays each instrument through the shared host and checks what it prints and the held item's
 * state. All tests share one Game, so the host and plugin persist; each test drops what it bought
 * so the next one starts with nothing held.
 */
using MusicalInstruments.Instruments;
using MusicalInstruments.Patches;
using Xunit;

[Collection("Game")]
public class PlayTests
{
  private readonly Game game;

  public PlayTests(Game game)
  {
    this.game = game;
  }

  [Fact]
  public void BugleHoldsItsNoteAtTheLooksPitchThenFadesOnRelease()
  {
    // look -45 sets forward to (0, 0.71, 0.71), looking up, where the note is expected at pitch
    // 1.50; look 45 gives 0.67.
    string press = game.Run("buy Bugle", "look -45", "press");
    Assert.Contains("play Bugle at pitch 1.50\nwalkie-talkies transmit Bugle\nnoise of range 10 and loudness 0.5", press);
    Assert.Contains("Bugle pitch 0.67", game.Run("look 45"));
    UnityEngine.AudioSource audio = game.host.held.GetComponent<UnityEngine.AudioSource>();
    int frames = 0;
    string release = game.Run("release");
    // Each wait 1 runs exactly one frame, since the host's loop body does not run and its closing
    // Engine.Frame does; frames counts 1/60 s steps.
    while (audio.isPlaying)
    {
      release += game.Run("wait 1");
      frames++;
    }
    // About 0.1 s at 60 frames a second.
    Assert.InRange(frames, 5, 7);
    // The volume returns to 1.00 after the stop, which the next lines rely on to hear a new press
    // at full volume.
    Assert.EndsWith("Bugle volume 0.17\nBugle volume 0.00\nstop Bugle\nBugle volume 1.00\n", release);
    game.Run("press", "release", "press", "wait 10");
    Assert.True(audio.isPlaying && audio.volume == 1);
    game.Run("drop");
  }

  [Fact]
  public void TambourinePlaysAOneShotAtAFixedPitch()
  {
    string press = game.Run("buy Tambourine", "look 70", "press");
    Assert.Contains("one-shot Tambourine at pitch 1.00\nwalkie-talkies transmit Tambourine\nnoise of range 10 and loudness 0.5", press);
    Assert.Empty(game.Run("release"));
    game.Run("drop");
  }

  [Fact]
  public void BanjoPlaysAOneShotNoteAtTheLooksPitch()
  {
    Assert.Contains("one-shot Banjo Notes at pitch 0.67\nwalkie-talkies transmit Banjo Notes", game.Run("buy Banjo", "look 45", "press"));
    Assert.False(game.host.held.GetComponent<UnityEngine.AudioSource>().isPlaying);
    game.Run("drop");
  }

  [Fact]
  public void BanjoSwingsInItsOwnGripAndIsDroppedInThePlayingGrip()
  {
    game.Run("buy Banjo");
    // The first copy is kept to check that regripping the second leaves its tips and the bundle's
    // Item untouched.
    Banjo other = (Banjo)game.host.held;
    game.Run("drop", "buy Banjo");
    Banjo banjo = (Banjo)game.host.held;
    Assert.True(game.host.player.equippedUsableItemQE);
    // E keeps the grip; Q swaps to the swing grip, disabling the instrument script and moving the
    // offset.
    Assert.DoesNotContain("Swing", game.Run("e"));
    Assert.Contains("tips: Swing : [LMB]", game.Run("q"));
    Assert.False(banjo.GetComponent<InstrumentBase>().enabled);
    Assert.Equal(-0.7f, banjo.itemProperties.positionOffset.z);
    Assert.Equal("Play note : [LMB]", other.itemProperties.toolTips[0]);
    Assert.Equal("Play note : [LMB]", MyContent.MainAssets.LoadAsset<Item>("Assets/Custom/MusicalInstruments/Banjo/Banjo.asset").toolTips[0]);
    Assert.Contains("one-shot Banjo-ReelUp-trimmed at pitch 1.00\none-shot Banjo Notes at pitch 1.00\nswing hits with force 1", game.Run("look 0", "press"));
    Assert.Contains("tips: Play note : [LMB]", game.Run("q"));
    Assert.Contains("one-shot Banjo Notes", game.Run("press"));
    // Dropped in the swing grip, the banjo is expected back in its playing grip.
    game.Run("q", "drop");
    Assert.False(banjo.isHeld);
    Assert.True(banjo.GetComponent<InstrumentBase>().enabled);
    Assert.Equal("Play note : [LMB]", banjo.itemProperties.toolTips[0]);
  }

  [Fact]
  public void ADroppedInstrumentIsNoLongerHeld()
  {
    game.Run("buy Bugle");
    GrabbableObject bugle = game.host.held;
    game.Run("drop");
    Assert.False(bugle.isHeld);
    Assert.Null(bugle.playerHeldBy);
  }

  [Fact]
  public void WithNoLocalPlayerAPressPlaysNoNote()
  {
    game.Run("buy Tambourine");
    GameNetworkManager.Instance.localPlayerController = null;
    try
    {
      Assert.DoesNotContain("one-shot", game.Run("press"));
    }
    finally
    {
      // The player is a static global, so it is restored even when the assertion fails.
      GameNetworkManager.Instance.localPlayerController = game.host.player;
      game.Run("drop");
    }
  }
}
