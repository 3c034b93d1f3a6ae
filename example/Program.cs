using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Builds one level, then reads taps from standard input, one "x y" screen point a line: each
/// is pressed and released, a second of frames runs at 60 a second, and every active
/// character's name, position and state is printed.
/// </summary>
public static class Program
{
	public static void Main()
	{
		var scene = LevelScene.Build();
		Engine.Frame();

		string line;
		while ((line = Console.ReadLine()) != null)
		{
			var parts = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			float x, y;
			if (parts.Length < 2
				|| !float.TryParse(parts[0], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
				|| !float.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out y))
				continue;
			Input.mousePosition = new Vector3(x, y);
			Input.SetMouseButton(0, true);
			Engine.Frame();
			Input.SetMouseButton(0, false);
			Engine.Frames(60);

			Console.WriteLine("tap " + line.Trim());
			foreach (var character in scene.CharactersController.ActiveCharacters)
				Console.WriteLine("  {0} at {1}: {2}", character.name, character.Position, character.CurrentStateType.Name);
		}
	}
}
