// Stand-in for the Facebook SDK's IOSFacebook: the iOS implementation component.
using UnityEngine;

namespace Facebook
{
	/// <summary>
	/// The iOS Facebook component; it does nothing here.
	/// </summary>
	public class IOSFacebook : MonoBehaviour, IFacebook
	{
	}
}
