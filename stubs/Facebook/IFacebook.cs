// Stand-in for the Facebook SDK's IFacebook: the platform implementation behind FB.
namespace Facebook
{
	/// <summary>
	/// A platform's Facebook implementation; FB needs nothing from it here.
	/// </summary>
	public interface IFacebook
	{
	}
}
