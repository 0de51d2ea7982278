using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Loads the plugin once for every test, as the game does, through the start's host, after a
/// config file that sets the Banjo's price was written.
/// </summary>
public class Game
{
  public static readonly string ConfigPath = Path.Combine(AppContext.BaseDirectory, "BepInEx", "config", "selroRex.MusicalInstruments.cfg");
  public readonly Host host;

  public Game()
  {
    Directory.CreateDirectory(Path.GetDirectoryName(ConfigPath));
    File.WriteAllText(ConfigPath, "[Items]\nBanjoPrice = 40\n");
    host = new Host();
  }

  /// <summary>
  /// Runs the player's commands and gives what they printed.
  /// </summary>
  public string Run(params string[] commands)
  {
    TextWriter console = Console.Out;
    StringWriter output = new();
    Console.SetOut(output);
    try
    {
      foreach (string command in commands)
      {
        host.Run(command);
      }
    }
    finally
    {
      Console.SetOut(console);
    }
    return output.ToString();
  }
}

[CollectionDefinition("Game")]
public class GameCollection : ICollectionFixture<Game>
{
}
