namespace Assets.Scripts.Model
{
	/// <summary>
	/// Candy kinds; each name is the name of its sprite.
	/// </summary>
	public enum Candies
	{
		Lollypop
	}
}
