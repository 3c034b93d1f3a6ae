using System;

/// <summary>
/// An action between characters that CharactersController finishes once all its members reach
/// CharacterDoneGrouping.
/// </summary>
public class PendingAction
{
			public PendingAction(Character[] members, Action finish)
			{
						Members = members;
						Finish = finish;
			}

			public Character[] Members { get; private set; }
			public Action Finish { get; private set; }
}
