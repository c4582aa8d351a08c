// Starts the game: plays the command script named on the command line, else standard input.
using System;
using System.IO;

Host.NewGame();
var script = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
for (string line; (line = script.ReadLine()) != null;)
    Host.Run(line);
