/*
 * Checks three unrelated pieces through the scripted engine: what the Facebook manager writes to
 * the console while it starts and shares, which component the iOS loader installs after a frame,
 * and how far the Teste component walks. Console output is captured by swapping Console.Out.
 * Movement is checked after counted frames.
 */
using System;
using System.IO;
using Assets.Scripts.Managers;
using Facebook;
using SmoothMoves;
using UnityEngine;
using Xunit;

public class FacebookTests
{
	/// <summary>
	/// Redirects Console.Out to a StringWriter while run executes and returns everything written.
	/// The finally block restores the previous writer even when run throws, so later tests still
	/// write to the real console.
	/// </summary>
	private static string Logged(Action run)
	{
		var old = Console.Out;
		var log = new StringWriter();
		Console.SetOut(log);
		try { run(); } finally { Console.SetOut(old); }
		return log.ToString();
	}

	[Fact]
	public void InitLogsAuthShareLogsInThenFeedsLogout()
	{
		TestScene.Reset();
		TestScene.Make("Managers", null, typeof(Managers));
		FacebookManager facebook = null;
		// The log is captured around the first Get, where the manager's start-up output appears,
		// so the error line must be written during that call.
		string init = Logged(() => facebook = Managers.Get<FacebookManager>());
		Assert.Contains("***** Error: " + FB.NotReachable + " /Error", init);

		string share = Logged(() => facebook.Share("caption", "pic.png", "name", "http://link", "description"));
		Assert.Contains("***** login result: ", share);
		var feed = FB.LastFeed;
		Assert.Equal(new[] { "caption", "pic.png", "name", "http://link", "description" },
			new[] { feed.LinkCaption, feed.Picture, feed.LinkName, feed.Link, feed.LinkDescription });

		facebook.Logout();
		Assert.False(FB.IsLoggedIn);
	}

	[Fact]
	public void IOSLoaderGivesFBTheIOSComponentOnStart()
	{
		TestScene.Reset();
		TestScene.Make("FacebookLoader", null, typeof(IOSFacebookLoader));
		// Nothing is installed until the loader's first frame runs, which is why the check comes
		// before Engine.Frame.
		Assert.Null(FB.FacebookImpl);
		Engine.Frame();
		Assert.IsType<IOSFacebook>(FB.FacebookImpl);
	}

	[Fact]
	public void TesteWalksTo700ThenIdles()
	{
		TestScene.Reset();
		var obj = TestScene.Make("Teste", null, typeof(Teste));
		obj.transform.position = new Vector3(10.1f, 2f, 0f);
		var bones = TestScene.Make("Bones", obj.transform, typeof(BoneAnimation)).GetComponent<BoneAnimation>();
		obj.GetComponent<Teste>().Ini = bones;

		// 279 frames at 2.5 units each give 697.5 past the start. Three more frames would reach
		// 705, so the exact 700 below shows the walk stops at 700 and switches to IdleTeste, with
		// y left unchanged.
		Engine.Frames(279);
		Assert.Equal(10.1f + 697.5f, obj.transform.position.x, 2);
		Assert.Equal("AndaTeste", bones.CurrentAnimation);
		Engine.Frames(3);
		Assert.Equal(10.1f + 700f, obj.transform.position.x);
		Assert.Equal(2f, obj.transform.position.y);
		Assert.Equal("IdleTeste", bones.CurrentAnimation);
	}
}
