// The start: does the host's part around the plugin, reading the player's input from standard input.
using System;

Host host = new();
for (string line; (line = Console.ReadLine()) != null;)
{
  host.Run(line);
}
