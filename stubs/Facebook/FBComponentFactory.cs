// Stand-in for the Facebook SDK's FBComponentFactory: finds components on the SDK's own GameObject.
using UnityEngine;

namespace Facebook
{
	/// <summary>
	/// Keeps one GameObject for the SDK, made on first use and kept across scene loads.
	/// </summary>
	public static class FBComponentFactory
	{
		/// <summary>
		/// Name of the SDK's GameObject.
		/// </summary>
		public const string gameObjectName = "UnityFacebookSDKPlugin";

		private static GameObject facebookGameObject;

		/// <summary>
		/// The T on the SDK's GameObject; when missing, a new one (AddNew) or null (ReturnNull).
		/// </summary>
		public static T GetComponent<T>(IfNotExist ifNotExist = IfNotExist.AddNew) where T : MonoBehaviour
		{
			if (facebookGameObject == null)
			{
				facebookGameObject = new GameObject(gameObjectName);
				Object.DontDestroyOnLoad(facebookGameObject);
			}
			T component = facebookGameObject.GetComponent<T>();
			if (component == null && ifNotExist == IfNotExist.AddNew)
			{
				component = facebookGameObject.AddComponent<T>();
			}
			return component;
		}
	}
}
