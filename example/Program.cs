// Starts the game's scene and steps the engine stand-in for the seconds given: dotnet run --project example -- 5
using System.Globalization;
using UnityEngine;

float seconds = args.Length > 0 ? float.Parse(args[0], CultureInfo.InvariantCulture) : 5;
GameScene.Start();
for (int frame = 0; frame < seconds / GameScene.Frame; frame++)
{
    Engine.Step(GameScene.Frame);
}
