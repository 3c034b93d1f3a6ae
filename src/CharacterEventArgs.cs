using UnityEngine;

public class CharacterEventArgs : System.EventArgs
{
	/// <summary>
	/// Initializes a new instance of the <see cref="CharacterEventArgs"/> class.
	/// </summary>
	/// <param name="character">Character.</param>
	/// <param name="groupedCharacter">Grouped character.</param>
	public CharacterEventArgs(Character character, Character groupedCharacter = null)
	{
		Character = character;
		GroupedCharacter = groupedCharacter;
	}

	public Character Character { get; set; }
	public Character GroupedCharacter { get; set; }
}
