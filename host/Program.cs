using System;
using UnityEngine;

// The start: builds the scene, runs the first frame, then one command a line until quit, the end
// of input, or the game's own Quit.
Console.OutputEncoding = System.Text.Encoding.UTF8;
Scene.Build();
Engine.Frame();
Console.WriteLine("game started; " + Host.Usage);
string line;
while ((line = Console.ReadLine()) != null && Host.Run(line)) { }
