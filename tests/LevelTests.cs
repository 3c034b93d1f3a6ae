/*
 * Drives whole levels built by LevelScene. Input goes through the engine's mouse and key state:
 * Tap spends two frames, and drags move the mouse between frames. Tests then read character
 * states, positions and buttons, the camera and its sections, the checkpoint manager, the pause
 * menu and quitting. Every test starts from Level, so no scene state carries over between tests.
 */
using System.Linq;
using Assets.Scripts.Managers;
using Assets.Scripts.Model;
using Assets.Scripts.Model.Characters.CharacterStates;
using UnityEngine;
using Xunit;

/// <summary>
/// A level as the player runs it: taps and drags through the engine's input, read by
/// InputController, handed to CharactersController and the camera. In LevelScene a screen point
/// is the world point while the camera has not moved.
/// </summary>
public class LevelTests
{
	/// <summary>
	/// Resets and builds the level, then runs one frame so its components start before any input
	/// arrives.
	/// </summary>
	static LevelScene Level()
	{
		TestScene.Reset();
		var scene = LevelScene.Build();
		Engine.Frame();
		return scene;
	}

	/// <summary>
	/// A press frame followed by a release frame, both at the same point, so the input is a tap
	/// rather than a drag.
	/// </summary>
	static void Tap(float x, float y)
	{
		Input.mousePosition = new Vector3(x, y);
		Input.SetMouseButton(0, true);
		Engine.Frame();
		Input.SetMouseButton(0, false);
		Engine.Frame();
	}

	/// <summary>
	/// Whether the named button under a character's Botoes child is active.
	/// </summary>
	static bool Shown(Character character, string button)
	{
		return character.transform.FindChild("Botoes").FindChild(button).gameObject.activeSelf;
	}

	[Fact]
	public void SelectionShowsTheButtonsThatAnswerIt()
	{
		var level = Level();
		Tap(600, 150);
		Assert.Same(level.Mo, level.CharactersController.Selected);
		Assert.True(Shown(level.Mini, "SwallowButton"));
		Assert.False(Shown(level.Ini, "GroupButton"));

		// Selecting another character hides the newly selected one's own SwallowButton and shows
		// the GroupButtons the others offer it.
		Tap(200, 130);
		Assert.Same(level.Mini, level.CharactersController.Selected);
		Assert.False(Shown(level.Mini, "SwallowButton"));
		Assert.True(Shown(level.Ini, "GroupButton"));
		Assert.True(Shown(level.Mo, "GroupButton"));

		// Turning a skill off through SkillManager updates the shown buttons at once, without a
		// frame in between.
		level.SkillManager.SetEnabled(Skill.ClimbMo, false);
		Assert.False(Shown(level.Mo, "GroupButton"));
		Assert.True(Shown(level.Ini, "GroupButton"));
	}

	[Fact]
	public void SkillButtonsGroupAndUngroupTheCharacters()
	{
		var level = Level();
		Tap(600, 150);
		Tap(200, 200); // Mini's SwallowButton
		Assert.Equal(typeof(CharacterStandingToGroup), level.Mini.CurrentStateType);
		// Grouping runs over many frames. After 300 frames the two originals are inactive, and the
		// grouped character stands at 200, 130, where the earlier tap selected Mini, and is itself
		// selected.
		Engine.Frames(300);
		Assert.True(level.MiniMo.IsActive);
		Assert.False(level.Mini.IsActive || level.Mo.IsActive);
		Assert.Equal(new Vector3(200, 130, 0), level.MiniMo.Position);
		Assert.Equal(typeof(CharacterStandingStill), level.MiniMo.CurrentStateType);
		Assert.Same(level.MiniMo, level.CharactersController.Selected);

		Tap(200, 245); // MiniMo's UngroupButton; MiniMo faces left, as Mini did when swallowed
		Engine.Frames(60);
		Assert.False(level.MiniMo.IsActive);
		// Ungrouping places the two back 90 apart, at 140 and 230.
		Assert.Equal(new[] { 140f, 230f }, new[] { level.Mini.X, level.Mo.X });

		Tap(140, 130);
		Tap(400, 230); // Ini's GroupButton: Mini climbs Ini
		Engine.Frames(180);
		Assert.True(level.MiniIni.IsActive);
		Assert.False(level.Mini.IsActive || level.Ini.IsActive);
		Assert.Equal(400, level.MiniIni.X);

		Tap(400, 260); // MiniIni's UngroupButton
		Engine.Frames(60);
		Assert.Equal(new[] { 430f, 370f }, new[] { level.Mini.X, level.Ini.X });
		Assert.Equal(typeof(CharacterStandingStill), level.Ini.CurrentStateType);

		Tap(370, 145);
		Tap(230, 220); // Mo's GroupButton: Ini climbs Mo, who stands where MiniMo put it
		Engine.Frames(240);
		Assert.True(level.IniMo.IsActive);
		Assert.Equal(230, level.IniMo.X);

		// Walking into an Ungroup trigger on a platform splits the group where it walks.
		var platform = LevelScene.Box("Plataforma", null, new Vector3(100, 10, 10), Vector3.zero);
		platform.tag = "MovingPlatform";
		platform.transform.position = new Vector3(level.IniMo.X - 100, 100, 0);
		Tap(30, 150);
		Assert.True(level.IniMo.IsWalking);
		// The Ungroup child's trigger message is sent by hand while the group walks. The split
		// completes over the following 60 frames.
		level.IniMo.transform.FindChild("Ungroup").SendMessage("OnTriggerStay", platform.collider);
		Engine.Frames(60);
		Assert.False(level.IniMo.IsActive);
		Assert.True(level.Ini.IsActive && level.Mo.IsActive);
	}

	[Fact]
	public void FatMoSpitsWhatItSwallowedAndIsKickedBackToRest()
	{
		var level = Level();
		// Hero builds the character at x 800 with the two named buttons. Appending it to
		// Characters lets the taps below select it.
		var fatMo = LevelScene.Hero<FatMo>("FatMo", 800, new Vector2(100, 110), "KickButton", "SpitButton");
		fatMo.gameObject.SetActive(true);
		level.CharactersController.Characters = level.CharactersController.Characters.Concat(new Character[] { fatMo }).ToArray();
		// Mini is set up as swallowed by hand: it is stored as SwallowedChar and deactivated.
		fatMo.SwallowedChar = level.Mini;
		level.Mini.gameObject.SetActive(false);
		Tap(800, 155);
		Tap(850, 250); // its own SpitButton
		Engine.Frames(60);
		Assert.Null(fatMo.SwallowedChar);
		Assert.True(level.Mini.IsActive);
		// Spitting brings Mini back 100 to the right of FatMo, at 900.
		Assert.Equal(900, level.Mini.X);

		// A nonzero LaunchDistance is set so that its reset to 0 after the kick can be seen. Both
		// characters end standing still.
		fatMo.LaunchDistance = 100;
		Tap(400, 145);
		Tap(800, 250); // FatMo's KickButton: Ini kicks it at the "Hit" frame
		Assert.Equal(typeof(CharacterStandingToGroup), fatMo.CurrentStateType);
		Engine.Frames(240);
		Assert.Equal(0, fatMo.LaunchDistance);
		Assert.Equal(typeof(CharacterStandingStill), level.Ini.CurrentStateType);
		Assert.Equal(typeof(CharacterStandingStill), fatMo.CurrentStateType);
	}

	[Fact]
	public void IniJumpsOntoThePlatformFromMinisHand()
	{
		var level = Level();
		level.Mini.CanGiveAHand = true;
		level.Mini.GimmmeAHandDirection = 1;
		Tap(400, 145);
		// The hand button is enabled only after CanGiveAHand and a direction are set, and checking
		// it here confirms the tap below can use it.
		Assert.True(level.Mini.transform.FindChild("Botoes").FindChild("GimmeAHandButton").GetComponent<CharacterButtonBase>().IsEnabled);
		Tap(250, 200);
		Engine.Frames(300);
		Assert.Equal(typeof(CharacterStandingStill), level.Ini.CurrentStateType);
		Assert.Equal(typeof(CharacterStandingStill), level.Mini.CurrentStateType);
		Assert.InRange(level.Ini.X, 262 + 200, 264 + 200);
		Assert.Equal(145 + 110, level.Ini.Y, 3);
		Assert.True(level.Mini.EnableSkills && level.Ini.EnableSkills);
	}

	[Fact]
	public void TapsWalkToThePointAndSendMiniUpALadder()
	{
		var level = Level();
		Tap(200, 130);
		// Tapping empty ground with Mini selected starts a walk. 180 frames are enough to reach x
		// 500 and stand still.
		Tap(500, 110);
		Assert.Equal(typeof(CharacterWalking), level.Mini.CurrentStateType);
		Engine.Frames(180);
		Assert.Equal(500, level.Mini.X, 0);
		Assert.Equal(typeof(CharacterStandingStill), level.Mini.CurrentStateType);

		// A ladder 200 tall, centred at y 230, with Bot at 130 and Top at 330. Tapping it sends
		// Mini to the ladder's x and up to Top's height.
		var ladder = LevelScene.Box("Escada", null, new Vector3(40, 200, 1), Vector3.zero);
		ladder.transform.position = new Vector3(800, 230, 0);
		new GameObject("Bot").transform.position = new Vector3(800, 130, 0);
		new GameObject("Top").transform.position = new Vector3(800, 330, 0);
		GameObject.Find("Bot").transform.parent = ladder.transform;
		GameObject.Find("Top").transform.parent = ladder.transform;
		ladder.AddComponent<LadderController>();
		Tap(800, 250);
		Engine.Frames(300);
		Assert.Equal(800, level.Mini.X, 0);
		Assert.Equal(330, level.Mini.Y, 0);
	}

	[Fact]
	public void DragMovesTheCameraTargetAndTheCameraFollows()
	{
		var level = Level();
		// Section 1 is unlocked so the camera may move into it. The locked case is checked later
		// in this file.
		level.SectionsController.GetSection(1).Locked = false;
		Input.mousePosition = new Vector3(500, 400);
		Input.SetMouseButton(0, true);
		Engine.Frame();
		// A 100-unit drag to the left in five steps moves the camera target 100 to the right, from
		// 512 to 612. A release after a drag selects no one.
		for (var x = 480; x >= 400; x -= 20)
		{
			Input.mousePosition = new Vector3(x, 400);
			Engine.Frame();
		}
		Input.SetMouseButton(0, false);
		Engine.Frame();
		Assert.True(level.InputController.LastClick.IsDragged);
		Assert.Equal(612, level.CameraController.CameraTarget.position.x, 3);
		Assert.Null(level.CharactersController.Selected);

		Engine.Frames(120);
		Assert.Equal(612, level.CameraController.CameraPosition.x, 0);
	}

	[Fact]
	public void DragAfterASectionPanMovesTheCameraFromWhereItStands()
	{
		var level = Level();
		level.SectionsController.GetSection(1).Locked = false;
		// After the pan settles on section 1 at 1536, a 40-unit drag to the left moves the camera
		// 40 to the right, to 1576. The drag starts from where the camera stands.
		level.CameraController.MoveTo(1);
		Engine.Frames(420);
		Assert.Equal(1536, level.CameraController.CameraPosition.x, 0);
		Input.mousePosition = new Vector3(500, 400);
		Input.SetMouseButton(0, true);
		Engine.Frame();
		Input.mousePosition = new Vector3(460, 400);
		Engine.Frame();
		Input.SetMouseButton(0, false);
		Engine.Frames(120);
		Assert.Equal(1576, level.CameraController.CameraPosition.x, 0);
	}

	[Fact]
	public void CameraPansThroughAWideSectionAndComesBackAtACheckpoint()
	{
		var level = Level();
		var camera = level.CameraController;
		level.SectionsController.GetSection(1).Locked = false;
		// MoveTo(1) runs out to the section's far side at 2560 before settling on 1536.
		camera.MoveTo(1);
		float max = 0;
		for (var i = 0; i < 120; i++)
		{
			Engine.Frame();
			max = Mathf.Max(max, camera.CameraPosition.x);
		}
		camera.FollowTarget(); // refused while the pan runs
		for (var i = 0; i < 300; i++)
		{
			Engine.Frame();
			max = Mathf.Max(max, camera.CameraPosition.x);
		}
		Assert.Equal(2560, max, 0);
		Assert.Equal(1536, camera.CameraPosition.x, 0);
		Managers.Get<CheckpointManager>().SetCheckpoint();

		camera.MoveTo(0);
		Engine.Frames(300);
		Assert.Equal(512, camera.CameraPosition.x, 0);

		// With section 1 locked, a camera position inside it returns to 512 one frame after
		// Invalidate.
		level.SectionsController.GetSection(1).Locked = true;
		camera.CameraPosition = new Vector3(900, 384, -100);
		camera.Invalidate();
		Engine.Frame();
		Assert.Equal(512, camera.CameraPosition.x, 0);

		level.SectionsController.GetSection(1).Locked = false;
		// The checkpoint saved at 1536 brings the camera back there once the section is unlocked
		// again.
		Managers.Get<CheckpointManager>().LoadCheckpoint();
		Engine.Frames(180);
		Assert.Equal(1536, camera.CameraPosition.x, 0);
	}

	[Fact]
	public void EscapeTogglesThePauseMenuOrQuits()
	{
		var level = Level();
		var exit = new GameObject("Sair").AddComponent<SaiRetornaCena>();
		exit.retorna = true;
		// The first Escape press opens the menu, sets time scale to 0 and shows Painel. Escape
		// must be released for a frame before the second press closes the menu and sets time scale
		// back to 1.
		Input.SetKey(KeyCode.Escape, true);
		Engine.Frame();
		Assert.True(level.GameMenu.IsShown);
		Assert.Equal(0, Time.timeScale);
		Assert.True(level.GameMenu.transform.FindChild("Painel").gameObject.activeSelf);
		Input.SetKey(KeyCode.Escape, false);
		Engine.Frame();
		Input.SetKey(KeyCode.Escape, true);
		Engine.Frame();
		Assert.False(level.GameMenu.IsShown);
		Assert.Equal(1, Time.timeScale);
		Assert.False(Application.QuitRequested);

		// With encerra set, one more frame is enough to request quitting.
		exit.encerra = true;
		Engine.Frame();
		Assert.True(Application.QuitRequested);
	}

	[Fact]
	public void RestartFromTheOpenPauseMenuLeavesTimeRunning()
	{
		var level = Level();
		level.GameMenu.ToggleMenu();
		// Restarting while the menu is open still leaves time scale at 1 in the rebuilt level, so
		// Mini walks past 300 within 60 frames.
		new GameObject("Reinicia").AddComponent<SaiRetornaCena>().SendMessage("reinicia");
		level = LevelScene.Build();
		Engine.Frame();
		Tap(200, 130);
		Tap(500, 110);
		Engine.Frames(60);
		Assert.Equal(1, Time.timeScale);
		Assert.True(level.Mini.X > 300);
	}
}
