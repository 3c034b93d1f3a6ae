/*
 * Tests the Managers registry and the managers it holds, each starting from TestScene.Reset. The
 * first Managers.Get creates and registers a fixed set of managers, and later calls return the
 * same instances. The Managers component forwards Update, pause and quit to them. The other tests
 * cover SaveManager's scores, unlocks and configs in PlayerPrefs, LevelManager's name registry and
 * load events, ControllerManager's cache, and CheckpointManager's events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Assets.Scripts.Managers;
using Assets.Scripts.Model;
using UnityEngine;
using Xunit;

/// <summary>
/// The managers' jobs: the registry, the save data, the levels and the checkpoints.
/// </summary>
public class ManagersTests
{
	[Fact]
	public void FirstGetRegistersEachManagerOnceInOrderAndInitsIt()
	{
		TestScene.Reset();
		var managers = new GameObject("Managers").AddComponent<Managers>();

		// This first Get registers every manager, and a fresh LevelManager reports -1 while no
		// level has been loaded through it.
		Assert.Equal(-1, Managers.Get<LevelManager>().LastLoadedLevelIndex);
		// The private static dictionary is read directly to check the registration order, and
		// Take(6) compares only its first six keys.
		var registered = (IDictionary<Type, IManager>)typeof(Managers)
			.GetField("managers", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
		Assert.Equal(new[] { typeof(InteractionManager), typeof(TweenerManager), typeof(ControllerManager),
			typeof(LevelManager), typeof(CheckpointManager), typeof(SaveManager) }, registered.Keys.Take(6));
		Assert.Same(Managers.Get<SaveManager>(), Managers.Get<SaveManager>());
		Assert.NotNull(Managers.Get<TweenerManager>().UnityTicker);
		// PlayerManager is not among the registered types, so Get throws instead of creating one.
		Assert.Throws<KeyNotFoundException>(() => Managers.Get<PlayerManager>());

		// Update reaches each manager's FixedUpdate: the TweenerManager's ticker drives tweens.
		var moved = new GameObject("Moved").transform;
		// A one-second linear tween to x 10; after 30 frames it lands between 4 and 6, which
		// happens only if the Managers update ticks the tween every frame.
		Greensock.TweenNano.to(moved, 1, new { localPosition = new Vector3(10, 0, 0), ease = Greensock.Easing.Linear.ease });
		Engine.Frames(30);
		Assert.InRange(moved.localPosition.x, 4f, 6f);

		// Pause and quit reach the managers: SaveManager writes the save each time.
		managers.SendMessage("OnApplicationPause");
		Assert.Contains("labFase01", PlayerPrefs.GetString("saveData"));
		// The save written at pause is cleared, so the key found afterwards can only come from the
		// quit.
		PlayerPrefs.DeleteAll();
		managers.SendMessage("OnApplicationQuit");
		Assert.True(PlayerPrefs.HasKey("saveData"));
	}

	[Fact]
	public void SaveKeepsBestScoresOpenLevelsAndConfigsAcrossInits()
	{
		TestScene.Reset();
		var save = Managers.Get<SaveManager>();
		Assert.Equal(new[] { "labFase01" }, save.LevelData.Select(l => l.Name));
		Assert.True(save.IsOpen("labFase01"));
		Assert.False(save.IsOpen("labFase02"));

		// The candies add up to 10 + 5 = 15, a first score and so a best, and the mask becomes (1
		// << 1) | (1 << 2) = 6.
		var first = save.SetScore("labFase01", new[] { new CandyInfo { Id = 1, Score = 10 }, new CandyInfo { Id = 34, Score = 5 } });
		Assert.True(first.Best);
		Assert.Equal(15, first.Score);
		Assert.Equal((1 << 1) | (1 << 2), save.GetScore("labFase01").CollectibleMask);
		// A score of 15 equal to the best is not a new best and leaves the mask at 6.
		var tie = save.SetScore("labFase01", new[] { new CandyInfo { Id = 3, Score = 15 } });
		Assert.False(tie.Best);
		Assert.Equal(15, tie.Score);
		Assert.Equal((1 << 1) | (1 << 2), save.GetScore("labFase01").CollectibleMask);
		// A level missing from the save scores 0 and gets no record.
		var unknown = save.SetScore("labFase09", new[] { new CandyInfo { Id = 1, Score = 10 } });
		Assert.Equal(0, unknown.Score);
		Assert.Null(save.GetScore("labFase09"));

		// Levels unlocked in any order come back sorted by name, so "aeroFase01" precedes the
		// "lab" levels.
		save.UnlockLevel("labFase03");
		save.UnlockLevel("aeroFase01");
		save.UnlockLevel("labFase02");
		Assert.Equal(new[] { "aeroFase01", "labFase01", "labFase02", "labFase03" }, save.LevelData.Select(l => l.Name));
		Assert.True(save.IsOpen("labFase02"));
		save.Configs["SFXVolume"] = 0f;
		// ApplicationPause writes the save, and a new SaveManager's Init reads it back.
		save.ApplicationPause();

		var loaded = new SaveManager();
		loaded.Init();
		Assert.Equal(save.LevelData.Select(l => l.Name), loaded.LevelData.Select(l => l.Name));
		Assert.Equal(15, loaded.GetScore("labFase01").BestScore);
		Assert.Equal(0f, loaded.Configs["SFXVolume"]);

		// ResetSaveData reopens only labFase01 and zeroes the scores, but keeps configs such as
		// SFXVolume at 0.
		loaded.ResetSaveData();
		Assert.Equal(new[] { "labFase01" }, loaded.LevelData.Select(l => l.Name));
		Assert.Equal(0, loaded.GetScore("labFase01").BestScore);
		Assert.Equal(0f, loaded.Configs["SFXVolume"]);
	}

	[Fact]
	public void LevelManagerLoadsByNameAndRaisesUnloadThenLoad()
	{
		TestScene.Reset();
		// Engine.Levels is the build list: SeletorFasesMundial has index 0, labFase01 index 1,
		// labFase02 index 2.
		Engine.Levels.AddRange(new[] { "SeletorFasesMundial", "labFase01", "labFase02" });
		Application.LoadLevel("labFase01");
		var levels = Managers.Get<LevelManager>();
		// A name registered at index k is read back by GetLevelName(k + 1): labFase01, registered
		// at 0, comes from GetLevelName(1). From build index 1, GetNextLevelName gives the name
		// registered at 1.
		levels.RegisterLevel(0, "labFase01");
		levels.RegisterLevel(1, "labFase02");
		Assert.Equal("labFase01", levels.GetLevelName(1));
		Assert.Null(levels.GetLevelName(0));
		Assert.Equal("labFase02", levels.GetNextLevelName());

		var events = new List<string>();
		levels.LevelUnloaded += name => events.Add("unloaded " + name);
		// The handler also records Application.loadedLevelName, which shows the new level is
		// already loaded when LevelLoaded is raised.
		levels.LevelLoaded += name => events.Add("loaded " + name + " " + Application.loadedLevelName);
		var kept = new GameObject("Kept");
		UnityEngine.Object.DontDestroyOnLoad(kept);
		var dropped = new GameObject("Dropped");

		// LoadNextLevel raises LevelUnloaded with the old name, then LevelLoaded; objects marked
		// DontDestroyOnLoad survive and the rest are destroyed.
		levels.LoadNextLevel();
		Assert.Equal(new[] { "unloaded labFase01", "loaded labFase02 labFase02" }, events);
		// 1 is the index labFase02 was registered with, not its build index 2.
		Assert.Equal(1, levels.LastLoadedLevelIndex);
		Assert.True(kept);
		Assert.False(dropped);
		levels.ReloadLevel();
		Assert.Equal("labFase02", Application.loadedLevelName);
		levels.LoadLevelSelector();
		Assert.Equal("SeletorFasesMundial", Application.loadedLevelName);
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void ControllerCacheIsClearedWhenALevelUnloads()
	{
		TestScene.Reset();
		var first = LevelScene.Build();
		var controllers = Managers.Get<ControllerManager>();
		Assert.Same(first.CharactersController, controllers.Characters);
		Assert.Same(first.GameMenu, controllers.GameMenu);

		// Unloading the level clears the cache, so controllers are looked up again in the new
		// scene instead of the destroyed ones being returned.
		Managers.Get<LevelManager>().LoadLevel("labFase01");
		var second = LevelScene.Build();
		Assert.Same(second.CharactersController, controllers.Characters);
		Assert.Same(second.CameraController, controllers.Camera);
	}

	[Fact]
	public void CheckpointLoadsOnlyAfterOneIsSet()
	{
		TestScene.Reset();
		var checkpoints = Managers.Get<CheckpointManager>();
		var events = new List<string>();
		checkpoints.CheckpointSet += () => events.Add("set");
		checkpoints.CheckpointLoaded += () => events.Add("loaded");

		// With no checkpoint set, LoadCheckpoint returns false and raises no event.
		Assert.False(checkpoints.LoadCheckpoint());
		Assert.Empty(events);
		checkpoints.SetCheckpoint();
		Assert.True(checkpoints.LoadCheckpoint());
		Assert.Equal(new[] { "set", "loaded" }, events);
	}
}
