// The start: plays the host's part. It builds the scenes, loads Menu and plays the commands typed
// one a line, until the game quits or the input ends.
using System;
using System.IO;
using UnityEngine;

Host.Start(Path.Combine(AppContext.BaseDirectory, "prefs.txt"));
string line;
while (!Engine.quit && (line = Console.ReadLine()) != null)
{
    Console.WriteLine(Host.Command(line));
}
