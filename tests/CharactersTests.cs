/*
 * Builds a fresh level scene for each test, sets a character's state or calls one of its public
 * actions, then steps Engine frames and checks state types, positions, animation clips, played
 * sounds and commands run. Counter and Belt stand in for a level command and a moving platform the
 * test controls. Scene must come first, since it resets TestScene before building; Until and
 * Engine.Frames do the stepping, and Platform attaches a character to a belt by sending
 * OnCollisionEnter itself because no physics runs.
 */
using System;
using Assets.Scripts.Core;
using Assets.Scripts.Model;
using Assets.Scripts.Model.Characters.CharacterStates;
using UnityEngine;
using Xunit;

/// <summary>
/// The characters' states and actions, each started from its public call on a level scene and run
/// frame by frame.
/// </summary>
public class CharactersTests
{
	/// <summary>
	/// A level command: counts its runs.
	/// </summary>
	public class Counter : MonoBehaviour, ICommand
	{
		/// <summary>
		/// Number of Execute calls; the parameter is ignored, so tests compare it to how many times
		/// a command should have run.
		/// </summary>
		public int Runs;

		public void Execute(object parameter)
		{
			Runs++;
		}
	}

	/// <summary>
	/// A moving platform whose force the test sets.
	/// </summary>
	public class Belt : MonoBehaviour, IForceApplier
	{
		public float Force { get; private set; }

		public event Action<float> ForceChanged;

		/// <summary>
		/// Stores the force, then raises ForceChanged with it; with no subscriber the event is
		/// skipped, so Set works before any character listens.
		/// </summary>
		public void Set(float force)
		{
			Force = force;
			if (ForceChanged != null)
				ForceChanged(force);
		}
	}

	private static LevelScene Scene()
	{
		TestScene.Reset();
		var scene = LevelScene.Build();
		// Steps the built scene one frame before the test acts on it.
		Engine.Frame();
		return scene;
	}

	/// <summary>
	/// Runs frames until the character is in the state, at most 10 s.
	/// </summary>
	private static void Until(Character c, Type state)
	{
		// 600 frames make the 10 s, so a frame is 1/60 s, the rate the frame counts in the other
		// tests rest on; the assert after the loop fails the test when the state is never reached.
		for (var i = 0; i < 600 && c.CurrentStateType != state; i++)
			Engine.Frame();
		Assert.Equal(state, c.CurrentStateType);
	}

	private static string Clip(Character c)
	{
		// Name of the clip the character's tk2dSpriteAnimator is playing.
		return c.GetComponent<tk2dSpriteAnimator>().CurrentClip.name;
	}

	private static Transform Child(string name, Transform parent, Vector3 position)
	{
		var child = TestScene.Make(name, parent).transform;
		child.position = position;
		return child;
	}

	private static Belt Platform(Character on, float x)
	{
		// A 400-wide box placed at the character's height and tagged MovingPlatform; the contact
		// is made by sending OnCollisionEnter directly rather than by a physics step.
		var belt = LevelScene.Box("Esteira", null, new Vector3(400, 20, 40), Vector3.zero).AddComponent<Belt>();
		belt.gameObject.tag = "MovingPlatform";
		belt.transform.position = new Vector3(x, on.Y);
		on.gameObject.SendMessage("OnCollisionEnter", new Collision(belt.collider));
		return belt;
	}

	private static FatMo FatMo(float x)
	{
		// Creates FatMo at x through LevelScene.Hero with the two button names and activates its
		// GameObject.
		var fatMo = LevelScene.Hero<FatMo>("FatMo", x, new Vector2(100, 110), "KickButton", "SpitButton");
		fatMo.gameObject.SetActive(true);
		return fatMo;
	}

	[Fact]
	public void WalkTurnsFirstStopsAtThePointAndGivesUpWhenAForceStartsAgainstIt()
	{
		var mini = Scene().Mini;
		// A walk to x 100 does not start at once: Mini first turns to face -1 and the walk waits
		// stacked under the turn.
		mini.SetState(new CharacterWalking(mini, new Vector3(100, 0)), false);
		Assert.Equal(typeof(CharacterTurning), mini.CurrentStateType);
		Assert.Equal(typeof(CharacterWalking), mini.StackedStateType);
		Assert.Equal(-1, mini.Direction);
		// It stands while turning; the walk's first step comes in the frame the turn ends.
		Until(mini, typeof(CharacterWalking));
		Assert.Equal(197.5f, mini.X, 3);
		Assert.Equal("Anda", Clip(mini));
		Until(mini, typeof(CharacterStandingStill));
		// A further frame is needed before X reads exactly 100, not just within the tolerance used
		// above.
		Engine.Frame();
		Assert.Equal(100, mini.X);

		// Mini is put on a belt at its own x, then walks left toward 0.
		var belt = Platform(mini, 100);
		mini.SetState(new CharacterWalking(mini, new Vector3(0, 0)), false);
		Engine.Frame();
		Assert.Equal(typeof(CharacterWalking), mini.CurrentStateType);
		// The platform starts pushing against the walk.
		belt.Set(60);
		Engine.Frame();
		// A positive force pushes toward +x, against the leftward walk, and within one frame Mini
		// gives up and stands.
		Assert.Equal(typeof(CharacterStandingStill), mini.CurrentStateType);
	}

	[Fact]
	public void JumpsWalkToTheJumpPointArcToTheLandingWalk30FurtherAndReturn()
	{
		var scene = Scene();
		var ini = scene.Ini;
		var y = ini.Y;
		// Release from jail jumps Ini at once; she ends standing at x 530 on her original height,
		// with Jump the only sound played.
		ini.HandleJailRelease();
		Assert.Equal(typeof(CharacterJumping), ini.CurrentStateType);
		Until(ini, typeof(CharacterStandingStill));
		Engine.Frame();
		Assert.Equal(530, ini.X);
		Assert.Equal(y, ini.Y, 3);
		Assert.Equal(new[] { "Jump" }, AudioController.Played);

		// The walk to 800 is the state the later jump is stacked on.
		ini.SetState(new CharacterWalking(ini, new Vector3(800, y)), false);
		// Skipped: the walk's destination lies more than 100 below the target.
		ini.HandleJump(new Vector3(560, y), new Vector3(660, y + 101));
		Assert.Equal(typeof(CharacterWalking), ini.CurrentStateType);
		// Target and destination now share a height, so the jump starts and the walk resumes after
		// it.
		ini.HandleJump(new Vector3(560, y), new Vector3(660, y));
		Assert.Equal(typeof(CharacterJumping), ini.CurrentStateType);
		Assert.Equal(typeof(CharacterWalking), ini.StackedStateType);
		var top = y;
		while (ini.CurrentStateType == typeof(CharacterJumping))
		{
			Engine.Frame();
			top = Mathf.Max(top, ini.Y);
			// Before the jump point at 560 Ini only walks, so her height must not change yet.
			if (ini.X < 560)
				Assert.Equal(y, ini.Y);
		}
		Assert.Equal(typeof(CharacterWalking), ini.CurrentStateType);
		// Landing at 660 plus the walk of 30 gives 690; the peak of the arc lies 69 to 70 above
		// the start.
		Assert.Equal(690, ini.X, 3);
		Assert.InRange(top, y + 69, y + 70);
		Until(ini, typeof(CharacterStandingStill));
		// The resumed walk still ends at its own destination, 800.
		Assert.Equal(800, ini.X, 0);
		ini.Direction = -1; // facing away from the jump, she still walks on past the landing
		ini.HandleJump(new Vector3(820, y), new Vector3(920, y));
		Until(ini, typeof(CharacterStandingStill));
		// 920 + 30 = 950: after the landing she walks 30 further even though Direction was set to
		// -1.
		Assert.Equal(950, ini.X, 3);

		var mini = scene.Mini;
		y = mini.Y;
		// The launch ends in standing still, not a resumed walk, and its peak must be 95 to 100
		// above the start, higher than Ini's 69 to 70 over the same 100.
		mini.HandleLaunch(new Vector3(250, y), new Vector3(350, y));
		top = y;
		while (mini.CurrentStateType == typeof(CharacterJumping))
		{
			Engine.Frame();
			top = Mathf.Max(top, mini.Y);
		}
		Assert.Equal(typeof(CharacterStandingStill), mini.CurrentStateType);
		// The launch lands 30 beyond the given point and walks 30 further.
		Assert.Equal(410, mini.X, 3);
		Assert.InRange(top, y + 95, y + 100);
	}

	/// <summary>
	/// A LadderController with Bot and Top children at x; bottom and top are given as foot heights,
	/// Y plus Offset.y.
	/// </summary>
	private static LadderController Ladder(float x, float bot, float top)
	{
		var ladder = TestScene.Make("Escada", null, typeof(LadderController)).GetComponent<LadderController>();
		Child("Bot", ladder.transform, new Vector3(x, bot));
		Child("Top", ladder.transform, new Vector3(x, top));
		return ladder;
	}

	[Fact]
	public void MiniWalksToTheLadderAndClimbsItOrOnlyWalksWhenItRefuses()
	{
		var mini = Scene().Mini;
		var y = mini.Y + mini.Offset.y;
		var ladder = Ladder(300, y, y + 200);
		// A ladder that refuses climbing still makes Interact return true, and Mini only walks to
		// its x without changing height.
		ladder.IsClimbable = false;
		Assert.True(mini.Interact(ladder));
		Until(mini, typeof(CharacterStandingStill));
		Assert.Equal(300, mini.X, 0);
		Assert.Equal(y, mini.Y + mini.Offset.y);

		ladder.IsClimbable = true;
		mini.Interact(ladder);
		Engine.Frame();
		Assert.Equal(typeof(MiniClimbing), mini.CurrentStateType);
		Assert.Equal("Escada", Clip(mini));
		Assert.Equal(RigidbodyConstraints.FreezePositionY, mini.rigidbody.constraints);
		// ResetState after a walk is set brings the climb back, so the climb survives being
		// replaced; at the end Mini stands at the top, y + 200, and the Y freeze is lifted.
		mini.SetState(new CharacterWalking(mini, Vector3.zero), false);
		mini.ResetState();
		Assert.Equal(typeof(MiniClimbing), mini.CurrentStateType);
		Until(mini, typeof(CharacterStandingStill));
		Assert.Equal(y + 200, mini.Y + mini.Offset.y, 3);
		Assert.Equal(RigidbodyConstraints.None, mini.rigidbody.constraints);
	}

	[Fact]
	public void ALadderWhoseEndsAreOutOfReachLeavesMiniStanding()
	{
		// The climb is skipped from its Begin; it must not keep Mini in a state that cannot be left.
		var mini = Scene().Mini;
		var y = mini.Y + mini.Offset.y;
		// The bottom is 50 above Mini's feet, out of reach.
		mini.Interact(Ladder(300, y + 50, y + 200));
		Until(mini, typeof(CharacterStandingStill));
		mini.SetState(new CharacterWalking(mini, new Vector3(100, 0)), false);
		// A fresh walk going through a turn shows Mini was left in a state that hands over
		// normally.
		Assert.Equal(typeof(CharacterTurning), mini.CurrentStateType);
	}

	[Fact]
	public void MiniTurnsAHandSwitchFacingItsWayAndItsCommandRunsOrEndsOutOfReach()
	{
		var mini = Scene().Mini;
		var command = TestScene.Make("Ponte", null, typeof(Counter)).GetComponent<Counter>();
		var handSwitch = TestScene.Make("Manivela", null, typeof(HandSwitchController)).GetComponent<HandSwitchController>();
		// The switch at 300 runs Counter through TargetCommand; its child point Direita at 320 is
		// where Mini stands to turn it.
		handSwitch.TargetCommand = command.transform;
		handSwitch.transform.position = new Vector3(300, mini.Y);
		var point = Child("Direita", handSwitch.transform, new Vector3(320, mini.Y));
		Assert.True(mini.Interact(handSwitch));
		Until(mini, typeof(MiniActivatingHandSwitch));
		Assert.Equal(1, command.Runs);
		Assert.Equal("UsaManivela", Clip(mini));
		// Standing at 320, Mini faces -1 toward the switch at 300; one more frame is needed for X
		// to read exactly 320.
		Assert.Equal(-1, mini.Direction);
		Engine.Frame();
		Assert.Equal(320, mini.X);
		Until(mini, typeof(CharacterStandingStill));

		// Moving the point 100 above Mini's height puts it out of reach: Mini walks to its x, 250,
		// and stands with Parado while the command count stays at 1.
		point.position = new Vector3(250, mini.Y + 100);
		mini.Interact(handSwitch);
		Until(mini, typeof(CharacterStandingStill));
		Assert.Equal(250, mini.X, 0);
		Assert.Equal("Parado", Clip(mini));
		Assert.Equal(1, command.Runs);
	}

	[Fact]
	public void MoWalksToACrateAndSwallowsIt()
	{
		var mo = Scene().Mo;
		var crate = LevelScene.Box("Caixa", null, new Vector3(60, 60, 40), Vector3.zero).AddComponent<CargoController>();
		// The 60-high crate sits 10 below Mo's Y; swallowing hides it, moves it onto Mo's Position
		// and plays Swallow alone.
		crate.transform.position = new Vector3(450, mo.Y - 10);
		Assert.True(mo.Interact(crate));
		Until(mo, typeof(MoSwallowingCrate));
		Assert.Equal("EngoleCaixa", Clip(mo));
		Assert.Equal(new[] { "Swallow" }, AudioController.Played);
		Assert.False(crate.gameObject.activeSelf);
		Assert.Equal(mo.Position, crate.transform.position);
		Until(mo, typeof(CharacterStandingStill));
	}

	[Fact]
	public void MoSwallowsAWaitingMiniIntoItsMouth()
	{
		var scene = Scene();
		var mini = scene.Mini;
		var mo = scene.Mo;
		// Mini waits in StandingToGroup, naming Mo, the state Mo must reach
		// (MoSwallowingCharacter) and Mini's next state once grouped.
		mini.SetState(new CharacterStandingToGroup(mini, mo, typeof(MoSwallowingCharacter), new CharacterDoneGrouping(mini)), false);
		mo.Swallow(mini);
		Until(mo, typeof(MoSwallowingCharacter));
		// Mo swallows from x 280; when Mo is done grouping, Mini is at 270 and 30 lower, in
		// CharacterDoneGrouping too.
		Assert.Equal(280, mo.X, 0);
		Assert.Equal("EngoleMini", Clip(mo));
		Assert.Equal("Engolido", Clip(mini));
		var y = mini.Y;
		Until(mo, typeof(CharacterDoneGrouping));
		Assert.Equal(typeof(CharacterDoneGrouping), mini.CurrentStateType);
		Assert.Equal(270, mini.X, 3);
		Assert.Equal(y - 30, mini.Y, 3);
	}

	[Fact]
	public void IniKicksAWaitingFatMoAtTheHitFrame()
	{
		var scene = Scene();
		var ini = scene.Ini;
		var fatMo = FatMo(700);
		// FatMo waits at 700 for Ini to reach IniKickingFatMo; Ini kicks from 160 to its left, x
		// 540.
		fatMo.SetState(new CharacterStandingToGroup(fatMo, ini, typeof(IniKickingFatMo), new CharacterDoneGrouping(fatMo)), false);
		ini.Kick(fatMo);
		Until(ini, typeof(IniKickingFatMo));
		Assert.Equal(700 - 160, ini.X, 0);
		// "Hit" is the fourth frame of six at 12 a second: 15 frames, half the clip.
		Engine.Frames(14);
		Assert.Equal(typeof(IniKickingFatMo), ini.CurrentStateType);
		// Fourteen frames leave the kick running and the fifteenth, the hit frame, ends it; Chuta
		// is still the clip, and FatMo follows into done grouping one frame later.
		Engine.Frame();
		Assert.Equal(typeof(CharacterDoneGrouping), ini.CurrentStateType);
		Assert.Equal("Chuta", Clip(ini));
		Assert.Equal(new[] { "Kick" }, AudioController.Played);
		Engine.Frame();
		Assert.Equal(typeof(CharacterDoneGrouping), fatMo.CurrentStateType);
	}

	[Fact]
	public void IniJumpsOntoAPlatformFromMinisHand()
	{
		var scene = Scene();
		var mini = scene.Mini;
		var ini = scene.Ini;
		// GimmmeAHandDirection is -1, yet after the hand Mini's Direction reads 1.
		mini.GimmmeAHandDirection = -1;
		mini.StandToGiveAHand(ini);
		ini.GimmeAHand(mini);
		Until(ini, typeof(IniOnGimmeAHand));
		var start = ini.Position;
		// Pezinho is played once Ini is on the hand, and the hand turns Mini's skills off.
		Assert.Equal(new[] { "Pezinho" }, AudioController.Played);
		Engine.Frame();
		Assert.Equal(typeof(MiniGivingAHand), mini.CurrentStateType);
		Assert.False(mini.EnableSkills);
		Assert.Equal(1, mini.Direction);
		Until(ini, typeof(CharacterDoneGrouping));
		// Ini ends 200 toward -x and 110 up from where the hand began; Mini follows into done
		// grouping one frame later.
		Assert.Equal(start.x - 200, ini.X, 3);
		Assert.Equal(start.y + 110, ini.Y, 3);
		Engine.Frame();
		Assert.Equal(typeof(CharacterDoneGrouping), mini.CurrentStateType);
	}

	[Fact]
	public void PreparingToGroupEndsDoneOrIsRefused()
	{
		var scene = Scene();
		var mini = scene.Mini;
		var ini = scene.Ini;
		// Each call sets Ini waiting for Mini's CharacterPreparingToGroup again, then builds that
		// state for Mini with the group point and MiniIni's height.
		Func<Vector3, CharacterPreparingToGroup> prepare = at =>
		{
			ini.SetState(new CharacterStandingToGroup(ini, mini, typeof(CharacterPreparingToGroup), new CharacterDoneGrouping(ini)), false);
			return new CharacterPreparingToGroup(mini, ini, at, scene.MiniIni.Height);
		};
		// The walk to Ini carries the prepare state as what follows it; one frame after preparing,
		// both characters are done grouping.
		mini.SetState(new CharacterWalking(mini, ini.Position, prepare(ini.Position + ini.Offset)), false);
		Until(mini, typeof(CharacterPreparingToGroup));
		Engine.Frame();
		Assert.Equal(typeof(CharacterDoneGrouping), mini.CurrentStateType);
		Assert.Equal(typeof(CharacterDoneGrouping), ini.CurrentStateType);

		// too far from the group point
		mini.SetState(prepare(ini.Position + ini.Offset + new Vector3(0, 41)), false);
		// 41 above the group point is beyond reach, and Mini falls back to standing still.
		Assert.Equal(typeof(CharacterStandingStill), mini.CurrentStateType);
		// the target no longer waits
		var refused = prepare(ini.Position + ini.Offset);
		// Built while Ini waits, the state is only set after ResetState has ended Ini's waiting.
		ini.ResetState();
		mini.SetState(refused, false);
		Assert.Equal(typeof(CharacterStandingStill), mini.CurrentStateType);
		// blocked above
		LevelScene.Box("Teto", null, new Vector3(100, 10, 40), Vector3.zero).transform.position = ini.Position + new Vector3(0, ini.Height);
		mini.SetState(prepare(ini.Position + ini.Offset), false);
		Assert.Equal(typeof(CharacterStandingStill), mini.CurrentStateType);
		Assert.True(mini.UseGravity);
	}

	[Fact]
	public void FatMoSpitsAndGroupedCharactersUngroupOnGroundAndPlatform()
	{
		var scene = Scene();
		var fatMo = FatMo(800);
		fatMo.SetState(new FatMoSpitting(fatMo), false);
		// Spitting marks FatMo as ungrouping at once and plays Vomita until done grouping.
		Assert.True(fatMo.Ungrouping);
		Assert.Equal("Vomita", Clip(fatMo));
		Until(fatMo, typeof(CharacterDoneGrouping));

		var miniIni = scene.MiniIni;
		miniIni.gameObject.SetActive(true);
		miniIni.GroupParticles.Play();
		// UngroupOnGround returns MiniIni's own UngroupInfo object and stops the group particles.
		Assert.Same(miniIni.UngroupInfo, miniIni.UngroupOnGround());
		Assert.True(miniIni.Ungrouping);
		Assert.False(miniIni.GroupParticles.isPlaying);
		Assert.Equal("DesagrupaChao", Clip(miniIni));
		Until(miniIni, typeof(CharacterDoneGrouping));

		var group = scene.MiniIniMo;
		group.gameObject.SetActive(true);
		// Splitting Mini from Ini plus Mo returns PlatformUngroupInfo and plays the clip named for
		// that split.
		var infos = group.UngroupOnPlatform(Weights.Mini, Weights.Ini | Weights.Mo);
		Assert.Equal(group.PlatformUngroupInfo, infos);
		Assert.Equal("DesagrupaPlataformaMini_IniMo", Clip(group));
		Until(group, typeof(CharacterDoneGrouping));
		var miniMo = scene.MiniMo;
		miniMo.gameObject.SetActive(true);
		// With Weights.Empty as the other side, MiniMo returns a single entry and the plain
		// platform clip.
		Assert.Single(miniMo.UngroupOnPlatform(Weights.Mo, Weights.Empty));
		Assert.Equal("DesagrupaPlataforma", Clip(miniMo));
	}

	[Fact]
	public void IniKickingAnythingButFatMoAndMoSwallowingAHeavierCharacterThrow()
	{
		var scene = Scene();
		// Both calls throw a plain Exception and leave both characters standing still.
		Assert.Throws<Exception>(() => scene.Ini.Kick(scene.Mini));
		Assert.Throws<Exception>(() => scene.Mo.Swallow(scene.IniMo));
		Assert.Equal(typeof(CharacterStandingStill), scene.Ini.CurrentStateType);
		Assert.Equal(typeof(CharacterStandingStill), scene.Mo.CurrentStateType);
	}

	[Fact]
	public void StandingStillHoldsAWholeXOnItsParentAndAPlatformForceCarriesIt()
	{
		var mini = Scene().Mini;
		// 200.4 settles to the whole 200 after one frame.
		mini.Position = new Vector3(200.4f, mini.Y);
		mini.ResetState();
		Engine.Frame();
		Assert.Equal(200, mini.X);

		// Belt at 100.3 and Mini at x 200: the local x settles to the whole 100 (200 - 100.3 =
		// 99.7, rounded); force 60 for 30 frames, half a second, carries it 30 to 130, and force 0
		// stops it there.
		var belt = Platform(mini, 100.3f);
		Engine.Frame();
		Assert.Same(belt.transform, mini.Parent);
		Assert.Equal(100, mini.LocalPosition.x);
		belt.Set(60);
		Engine.Frames(30);
		Assert.Equal(130, mini.LocalPosition.x, 3);
		belt.Set(0);
		Engine.Frame();
		Assert.Equal(130, mini.LocalPosition.x);
		// Leaving the belt unparents Mini and zeroes ForceApplied.
		mini.gameObject.SendMessage("OnCollisionExit", new Collision(belt.collider));
		Assert.Null(mini.Parent);
		Assert.Equal(0, mini.ForceApplied);
	}

	[Fact]
	public void SkillButtonsShowEnabledOrOffAndRunTheirCommands()
	{
		var scene = Scene();
		var mo = scene.Mo;
		mo.ActivateSkillButton(Skill.ClimbMo);
		// ClimbMo responds when Mini and Ini are the other side, not Mini and Mo.
		var climb = mo.SkillResponses[Skill.ClimbMo];
		Assert.True(climb.SkillButton.gameObject.activeSelf);
		Assert.True(climb.SkillButton.IsEnabled);
		Assert.Same(mo, climb.SkillButton.Character);
		Assert.True(climb.RespondTo(Weights.Mini | Weights.Ini));
		Assert.False(climb.RespondTo(Weights.Mini | Weights.Mo));

		var mini = scene.Mini;
		mini.ActivateSkillButton(Skill.GimmeAHand);
		var hand = mini.SkillResponses[Skill.GimmeAHand];
		// GimmeAHand shows off (GimmeAHandButtonOff, collider disabled) until CanGiveAHand is set
		// and the button is activated again.
		Assert.False(hand.SkillButton.IsEnabled);
		Assert.False(hand.SkillButton.collider.enabled);
		Assert.Equal("GimmeAHandButtonOff", hand.Sprite.CurrentSprite.name);
		mini.CanGiveAHand = true;
		mini.ActivateSkillButton(Skill.GimmeAHand);
		Assert.True(hand.SkillButton.collider.enabled);
		Assert.Equal("GimmeAHandButton", hand.Sprite.CurrentSprite.name);

		var fatMo = FatMo(800);
		fatMo.ActivateSkillButton(Skill.KickFatMo);
		var kick = fatMo.SkillResponses[Skill.KickFatMo].SkillButton;
		Assert.False(kick.IsEnabled);
		// KickFatMo becomes enabled once LaunchDistance is 100 and the button is activated again.
		fatMo.LaunchDistance = 100;
		fatMo.ActivateSkillButton(Skill.KickFatMo);
		Assert.True(kick.IsEnabled);

		var command = TestScene.Make("Comando", null, typeof(Counter)).GetComponent<Counter>();
		// The command runs once from the skill button's ExecuteCommand and once from Ini's Select,
		// two in all.
		climb.SkillButton.TargetCommand = command.transform;
		climb.SkillButton.ExecuteCommand();
		scene.Ini.TargetCommand = command.transform;
		scene.Ini.Select();
		Assert.Equal(2, command.Runs);
	}
}
