// The start: builds the scene, then reads commands from standard input, one a line, until its end or
// until the game quits (see README).
using System;

Scene.Build();
string line;
while (!UnityEngine.Application.quitRequested && (line = Console.ReadLine()) != null)
	Console.Write(Scene.Run(line));
