namespace Assets.Scripts.Core
{
	/// <summary>
	/// The kinds of level objects a character can interact with.
	/// </summary>
	public enum InteractionClasses
	{
		HandSwitch,
		Ladder,
		Crate
	}
}
