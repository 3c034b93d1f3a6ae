// Stand-in for the Facebook SDK's IfNotExist: what FBComponentFactory does when a component is missing.
namespace Facebook
{
	/// <summary>
	/// Add the missing component, or answer null.
	/// </summary>
	public enum IfNotExist
	{
		AddNew,
		ReturnNull,
	}
}
