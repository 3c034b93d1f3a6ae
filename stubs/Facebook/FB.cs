// Stand-in for the Facebook SDK's FB: sign-in and feed calls answered locally, as no Facebook is reachable.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Facebook entry point. Init succeeds; Login and auth fail with <see cref="NotReachable"/>;
/// Feed keeps its request in <see cref="LastFeed"/>. <see cref="Reset"/> clears it all.
/// </summary>
public static class FB
{
	/// <summary>
	/// Error of every request that would need Facebook.
	/// </summary>
	public const string NotReachable = "No Facebook is reachable here";

	/// <summary>
	/// Always false: login never succeeds here.
	/// </summary>
	public static bool IsLoggedIn
	{
		get { return false; }
	}

	/// <summary>
	/// Id of the user logged in; always empty, as no one logs in here.
	/// </summary>
	public static string UserId
	{
		get { return string.Empty; }
	}

	/// <summary>
	/// Platform component handed over by a <see cref="CompiledFacebookLoader"/> when it starts.
	/// </summary>
	public static Facebook.IFacebook FacebookImpl { get; set; }

	/// <summary>
	/// The last feed request, or null.
	/// </summary>
	public static FBFeedRequest LastFeed { get; private set; }

	/// <summary>
	/// Calls <paramref name="onInitComplete"/> at once.
	/// </summary>
	public static void Init(Action onInitComplete, Action<bool> onHideUnity = null)
	{
		if (onInitComplete != null)
		{
			onInitComplete();
		}
	}

	/// <summary>
	/// Answers <paramref name="callback"/> with a <see cref="NotReachable"/> error; stays logged out.
	/// </summary>
	public static void Login(string scope = "", Action<FBResult> callback = null)
	{
		Answer(callback);
	}

	/// <summary>
	/// Logs out; no one is logged in here, so it does nothing.
	/// </summary>
	public static void Logout()
	{
	}

	/// <summary>
	/// Answers <paramref name="callback"/> with a <see cref="NotReachable"/> error.
	/// </summary>
	public static void GetAuthResponse(Action<FBResult> callback = null)
	{
		Answer(callback);
	}

	/// <summary>
	/// Keeps the request in <see cref="LastFeed"/> and answers <paramref name="callback"/> with a <see cref="NotReachable"/> error.
	/// </summary>
	public static void Feed(
		string toId = "",
		string link = "",
		string linkName = "",
		string linkCaption = "",
		string linkDescription = "",
		string picture = "",
		string mediaSource = "",
		string actionName = "",
		string actionLink = "",
		string reference = "",
		Dictionary<string, string[]> properties = null,
		Action<FBResult> callback = null)
	{
		LastFeed = new FBFeedRequest
		{
			Link = link,
			LinkName = linkName,
			LinkCaption = linkCaption,
			LinkDescription = linkDescription,
			Picture = picture,
		};
		Answer(callback);
	}

	/// <summary>
	/// Clears all state (for tests).
	/// </summary>
	public static void Reset()
	{
		FacebookImpl = null;
		LastFeed = null;
	}

	private static void Answer(Action<FBResult> callback)
	{
		if (callback != null)
		{
			callback(new FBResult(string.Empty, NotReachable));
		}
	}

	/// <summary>
	/// Base of a platform loader: on Start it hands FB its Facebook component.
	/// </summary>
	public abstract class CompiledFacebookLoader : MonoBehaviour
	{
		/// <summary>
		/// The platform's Facebook component.
		/// </summary>
		protected abstract Facebook.IFacebook fb { get; }

		protected void Start()
		{
			FacebookImpl = fb;
		}
	}
}
