/// <summary>
/// An object that PanLocManager tells to translate its texts again when the language changes.
/// </summary>
public interface ILocalize
{
	void Localize();
}
