// The start: a new run of the game at the Menu scene, then one command a line from standard input
// (README.md lists them) until the input ends or the game quits.
using UnityEngine;

Scenes.NewGame();
Engine.Frame();
string line;
while (!Engine.quit && (line = Console.ReadLine()) != null)
{
	Commands.Run(line);
}
