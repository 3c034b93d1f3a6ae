/*
 * Drives tweens through the game's own loop and checks their values frame by frame. A test that
 * needs a scene calls Scene first, which clears static state, creates Managers so its
 * TweenerManager's ticker becomes TweenNano's default, and returns a host behaviour whose To
 * starts tweens. Engine.Frames then advances time in fixed steps. Each expected value is the start
 * value plus the ease ratio at the elapsed fraction times the distance to the target.
 * EasesGiveTheirValues needs no scene, only the ratio functions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Managers;
using Greensock;
using Greensock.Easing;
using UnityEngine;
using Xunit;

/// <summary>
/// Tweens as the game runs them: a behaviour's To, ticked by the registered TweenerManager from a
/// Managers object's Update, one Engine.Frame at a time. Frames of 0.125 s keep the clock exact.
/// </summary>
public class TweensTests
{
	/// <summary>
	/// Eight steps make one second, so four frames put a 1 s tween half way and a 0.5 s tween at
	/// its end.
	/// </summary>
	const float Dt = 0.125f;

	/// <summary>
	/// A fresh scene with a Managers object whose registered TweenerManager made its ticker the
	/// default.
	/// </summary>
	static MiniIniMoBehaviour Scene()
	{
		// Clearing static state first keeps Managers, the localisation instance and the active
		// tween list of an earlier test out of this one.
		TestScene.Reset();
		new GameObject("Managers").AddComponent<Managers>();
		// Fails early if the registered ticker is not the default, since every later tween relies
		// on it to advance.
		Assert.Same(Managers.Get<TweenerManager>().UnityTicker, TweenNano.defaultTicker);
		return new GameObject("Host").AddComponent<MovieEffectBehaviour>();
	}

	static Transform NewTransform(string name)
	{
		return new GameObject(name).transform;
	}

	[Fact]
	public void ToMovesMembersAlongTheEaseThenCompletes()
	{
		var host = Scene();
		var box = NewTransform("Box");
		var pulser = box.gameObject.AddComponent<TransformPulser>();
		var sprite = box.gameObject.AddComponent<tk2dSlicedSprite>();
		var section = box.gameObject.AddComponent<Section>();
		var events = new List<string>();

		host.To(box, 1, new
		{
			localPosition = new Vector3(10, 20, 0),
			ease = Quad.easeIn,
			onUpdate = new Action<object>(p => events.Add("update")),
			onComplete = new Action<object>(p => events.Add("complete"))
		});
		host.To(pulser, 1, new { Amplitude = 1.1f, ease = Quad.easeIn });
		host.To(sprite, 1, new { dimensions = new Vector2(5, 9), ease = Quad.easeIn });
		host.To(section, 1, new { boundaries = new Rect(10, 10, 20, 40), ease = Quad.easeIn });

		Engine.Frames(4, Dt); // half way: Quad.easeIn gives 0.25
		// Each value has moved a quarter of the way from its start: 0.25 × 10 = 2.5 and 0.25 × 20
		// = 5.
		Assert.Equal(2.5f, box.localPosition.x, 4);
		Assert.Equal(5f, box.localPosition.y, 4);
		Assert.Equal(0.35f, pulser.Amplitude, 4);
		Assert.Equal(2f, sprite.dimensions.x, 4);
		Assert.Equal(3f, sprite.dimensions.y, 4);
		Assert.Equal(new Rect(2.5f, 2.5f, 5, 10), section.boundaries);
		// One onUpdate per frame so far, and no completion before the end.
		Assert.Equal(4, events.Count(e => e == "update"));
		Assert.DoesNotContain("complete", events);

		// Six more frames reach 1.25 s; the tween ends at frame 8, so frames 9 and 10 add no
		// updates.
		Engine.Frames(6, Dt);
		Assert.Equal(new Vector3(10, 20, 0), box.localPosition);
		Assert.Equal(1.1f, pulser.Amplitude, 5);
		Assert.Equal(new Vector2(5, 9), sprite.dimensions);
		Assert.Equal(new Rect(10, 10, 20, 40), section.boundaries);
		// Eight updates come before the single complete, so on the last frame onUpdate runs before
		// onComplete.
		Assert.Equal(Enumerable.Repeat("update", 8).Concat(new[] { "complete" }), events);
	}

	[Fact]
	public void ZeroDurationSnapsDelayWaitsKillStopsDelayedCallCallsOnce()
	{
		var host = Scene();
		var snap = NewTransform("Snap");
		bool snapped = false;
		// With zero duration, To applies the end value and calls onComplete at once, before any
		// frame.
		host.To(snap, 0, new { localPosition = new Vector3(7, 0, 0), onComplete = new Action<object>(p => snapped = true) });
		Assert.Equal(7f, snap.localPosition.x);
		Assert.True(snapped);

		var late = NewTransform("Late");
		host.To(late, 0.5, new { localPosition = new Vector3(4, 0, 0), delay = 0.5, ease = Linear.ease });
		// The 0.5 s delay takes exactly four frames, so x is still 0.
		Engine.Frames(4, Dt);
		Assert.Equal(0f, late.localPosition.x);
		// Two more frames are 0.25 s into a 0.5 s linear tween: 0.5 × 4 = 2.
		Engine.Frames(2, Dt);
		Assert.Equal(2f, late.localPosition.x, 4);

		var stopped = NewTransform("Stopped");
		bool completed = false;
		// Made with TweenNano.to directly, so it runs on the default ticker rather than through
		// the host.
		var tween = TweenNano.to(stopped, 1, new { localPosition = new Vector3(8, 0, 0), ease = Linear.ease, onComplete = new Action<object>(p => completed = true) });
		Engine.Frames(2, Dt);
		// After 0.25 s at x = 2, kill freezes the value, and onComplete never fires.
		tween.kill();
		Engine.Frames(8, Dt);
		Assert.Equal(2f, stopped.localPosition.x, 4);
		Assert.False(completed);

		int calls = 0;
		// 0.25 s is two frames; after five frames the count is one, so the call does not repeat.
		TweenNano.delayedCall(0.25, p => calls++);
		Engine.Frame(Dt);
		Assert.Equal(0, calls);
		Engine.Frames(4, Dt);
		Assert.Equal(1, calls);
	}

	[Fact]
	public void ListTargetsAndKillsStayWithTheirKeyAndBehaviour()
	{
		var host = Scene();
		var other = new GameObject("Other").AddComponent<MovieEffectBehaviour>();
		Transform a = NewTransform("A"), b = NewTransform("B"), c = NewTransform("C"), d = NewTransform("D");
		int completes = 0;
		var to4 = new { localPosition = new Vector3(4, 0, 0), ease = Linear.ease };

		// A list target moves every element but calls onComplete once for the whole list.
		host.To(new List<object> { a, b }, 0.5, new { localPosition = new Vector3(4, 0, 0), ease = Linear.ease, onComplete = new Action<object>(p => completes++) });
		Engine.Frames(4, Dt);
		Assert.Equal(4f, a.localPosition.x);
		Assert.Equal(4f, b.localPosition.x);
		Assert.Equal(1, completes);

		// a and b return from 4 toward 0 under the key Pair, c moves under Single, and d belongs
		// to the other behaviour.
		host.To(new List<object> { a, b }, 1, new { localPosition = Vector3.zero, ease = Linear.ease }, "Pair");
		host.To(c, 1, to4, "Single");
		other.To(d, 1, to4);
		Engine.Frames(2, Dt);
		host.KillTweensOf("Pair");
		Engine.Frames(2, Dt);
		// Two frames into the 1 s return, a and b sit at 3, and the kill holds them there while c
		// keeps going to 2.
		Assert.Equal(3f, a.localPosition.x, 4);
		Assert.Equal(3f, b.localPosition.x, 4);
		Assert.Equal(2f, c.localPosition.x, 4);

		// KillAllTweens stops only this host's tweens: c stays at 2 while d, started by other,
		// reaches 4 after a full second.
		host.KillAllTweens();
		Engine.Frames(4, Dt);
		Assert.Equal(2f, c.localPosition.x, 4);
		Assert.Equal(4f, d.localPosition.x, 4);
	}

	[Fact]
	public void EasesGiveTheirValues()
	{
		var p = new[] { 0, 0.5, 0.75, 1 };
		// Rounding to four places lets exact decimals stand for each ratio.
		Func<Ease, double[]> at = e => p.Select(x => Math.Round(e.getRatio(x), 4)).ToArray();

		Assert.Equal(p, at(Linear.ease));
		Assert.Equal(new[] { 0, 0.25, 0.5625, 1 }, at(Quad.easeIn));
		Assert.Equal(new[] { 0, 0.75, 0.9375, 1 }, at(Quad.easeOut));
		Assert.Equal(new[] { 0, 0.5, 0.875, 1 }, at(Quad.easeInOut));
		// An Ease made from TweenNano.defaultEase matches Quad.easeOut, which makes quadratic out
		// the default.
		Assert.Equal(at(Quad.easeOut), at(new Ease(TweenNano.defaultEase, null, 0, 0)));
		Assert.Equal(new[] { 0, 0.2929, 0.6173, 1 }, at(Sine.easeIn));
		Assert.Equal(new[] { 0, 0.7071, 0.9239, 1 }, at(Sine.easeOut));
		Assert.Equal(new[] { 0, 0.5, 0.8536, 1 }, at(Sine.easeInOut));

		var jump = new CustomBounceIn(1, 1, 1, 1, 1, 1);
		// This bounce is at 1 by half way, 0.75 at three quarters, and back to 0 at the end.
		Assert.Equal(new[] { 0, 1, 0.75, 0 }, at(jump));
		// 110 / 0.75 ≈ 146.67, so scaling the ratio by it puts 110 at progress 0.75.
		double jumpHeight = 1 / jump.getRatio(0.75) * 110; // as IniOnGimmeAHand scales it
		Assert.Equal(110, jump.getRatio(0.75) * jumpHeight, 6);

		var impact = new CustomBounceOut(0.85, 1, 1, 0.026, 0, 0);
		Assert.True(impact.getRatio(0.849) < 1);
		// The curve first reaches 1 at 0.85, dips by 0.026 to 0.974 midway to the end, and lands
		// at 1.
		Assert.Equal(1, impact.getRatio(0.85));
		Assert.Equal(0.974, impact.getRatio(0.925), 6);
		Assert.Equal(1, impact.getRatio(1));

		// Whatever their parameters, both in-out variants start at 0 and end at 1.
		foreach (var inOut in new[] { new CustomBounceInOut(0, 0, 0.25, 0, 0, 0.026), new CustomBounceInOut(0, 0.15, 0.3, 0, 0.026, -0.1) })
		{
			Assert.Equal(0, inOut.getRatio(0));
			Assert.Equal(1, inOut.getRatio(1));
		}
	}

	[Fact]
	public void ParseObjectSplitsOptionsAndMenuVarsTween()
	{
		var host = Scene();
		Action<object> done = p => { };
		// Option names are taken out of the vars, leaving only x as a tweened property; startAt is
		// parsed in turn, and the float delay comes back as a double.
		var anonymous = TweenPackage.ParseObject(new { x = 3f, ease = Sine.easeOut, delay = 0.5f, onComplete = done, onUpdate = done, startAt = new { x = 1f } });
		Assert.Same(Sine.easeOut, anonymous.ease);
		Assert.Equal(0.5, anonymous.delay);
		Assert.Same(done, anonymous.onComplete);
		Assert.Same(done, anonymous.onUpdate);
		Assert.Equal(1f, anonymous.startAt.properties["x"]);
		Assert.Equal(new[] { "x" }, anonymous.properties.Keys);
		// A dictionary is split the same way, and its integer delay becomes 1d.
		var dictionary = TweenPackage.ParseObject(new Dictionary<string, object> { { "y", 2 }, { "delay", 1 }, { "onComplete", done } });
		Assert.Equal(1d, dictionary.delay);
		Assert.Same(done, dictionary.onComplete);
		Assert.Equal(new[] { "y" }, dictionary.properties.Keys);

		Transform sprites = NewTransform("Sprites"), camera = NewTransform("Camera"), panel = NewTransform("Panel");
		var cam = new GameObject("Cam").AddComponent<tk2dCamera>();
		int completes = 0;
		Action<object> count = p => completes++;
		host.To(sprites, 1, new { localPosition = new Vector3(0, 350, 0) }, "Sprites");
		host.To(camera, 1, new { position = new Vector3(4, 6, 8), ease = Quad.easeInOut, onComplete = count }, "Boundaries");
		host.To(new List<tk2dCamera> { cam }, 1, new { ZoomFactor = 2f, ease = Linear.ease, onComplete = count });
		host.To(panel, 1, new { localPosition = new Vector3(40, -200, 20), onComplete = count });

		// Half way, Quad.easeInOut and Linear give 0.5 and the default gives 0.75, so camera
		// reaches (2, 3, 4), zoom 1.5 and panel 0.75 × (40, -200, 20).
		Engine.Frames(4, Dt);
		Assert.Equal(262.5f, sprites.localPosition.y, 3); // the default ease, quadratic out
		Assert.Equal(new Vector3(2, 3, 4), camera.position);
		Assert.Equal(1.5f, cam.ZoomFactor, 4);
		Assert.Equal(new Vector3(30, -150, 15), panel.localPosition);
		Assert.Equal(0, completes);

		Engine.Frames(4, Dt);
		Assert.Equal(new Vector3(0, 350, 0), sprites.localPosition);
		Assert.Equal(new Vector3(4, 6, 8), camera.position);
		Assert.Equal(2f, cam.ZoomFactor);
		// Only three tweens carry the count callback; sprites has none.
		Assert.Equal(3, completes);
	}
}
