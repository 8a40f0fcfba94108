// The host's part: starts the game, then reads input lines until the input ends or the game quits.
using System;
using UnityEngine;

Host.Start();
string line;
while (!Player.quit && (line = Console.ReadLine()) != null) Host.Command(line);
