// The start: opens the title scene and runs the typed commands until quit, the input's end, or Escape.
using System;
using UnityEngine;

Host.Open("Start");
for (string line; !Engine.quit && (line = Console.ReadLine()) != null && line.Trim() != "quit";) Host.Do(line);
