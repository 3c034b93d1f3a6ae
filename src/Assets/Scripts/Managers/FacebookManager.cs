/*
 * Wraps the Facebook SDK. Init starts SDK setup, and its completion callback fetches the auth
 * response. That response and Login both report through LoginCallback, which only logs. Share
 * requests login first when the user is not logged in, then posts a feed entry.
 */
using UnityEngine;

namespace Assets.Scripts.Managers {
	internal class FacebookManager : IManager {
		private bool started;

		public void OnSceneLoad() {
			Init();
		}
		
		void LoginCallback(FBResult result)
		{
			
			Debug.Log("***** Error: " + result.Error + " /Error");
			
			Debug.Log("***** call login: " + FB.UserId);
			Debug.Log("***** login result: " + result.Text);
		}
		
		private void OnHideUnity(bool isGameShown)
		{
		}
		
		
		private void SetInit()
		{
			FB.GetAuthResponse(LoginCallback);
			
		}
		public void Init()
		{
			FB.Init(SetInit,OnHideUnity);
			
		}
		
		public void Login()
		{
			FB.Login("email", LoginCallback);
		}
		
		public void Logout()
		{
			FB.Logout();
		}
		
		public void Share(string linkCaption, string pictureURL, string linkName, string link, string linkDescription)
		{
			if (!FB.IsLoggedIn)
				Login();
			
			string linkCap = linkCaption;
			
			// Only link, name, caption, description and picture are supplied; the other arguments
			// are left empty or null.
			FB.Feed(string.Empty, link, linkName, linkCap, linkDescription, pictureURL, string.Empty, string.Empty, string.Empty, string.Empty, null, null);
		}

		public void FixedUpdate() {

		}

		public void ApplicationPause()
		{

		}

		public void ApplicationQuit()
		{

		}
	}
}
