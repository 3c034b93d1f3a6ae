/*
 * Loads scenes by name through Unity's Application API. Before each load it raises LevelUnloaded
 * with the current scene name, and after it LevelLoaded with the new name. Level names can be
 * registered by index and looked up to find the scene after the loaded one. Init must run before
 * RegisterLevel or GetLevelName, since it creates the name table.
 */
using System;
using System.Collections.Generic;
using System.Runtime;

namespace Assets.Scripts.Managers
{
   public delegate void LevelEventHandler(string levelName);
   
   internal class LevelManager : IManager
   {
      public event LevelEventHandler LevelUnloaded;
      public event LevelEventHandler LevelLoaded;
      
      public int LastLoadedLevelIndex
      {
	 get;
	 private set;
      }
      
      public void Init()
      {
	 LastLoadedLevelIndex = -1;
	 levelNames = new Dictionary<int, string>();
      }
      
      public void RegisterLevel(int id, string name)
      {
	 // The key is shifted by one: RegisterLevel(0, "a") stores key 1, which GetLevelName(1)
	 // returns, as does GetNextLevelName while scene 0 is loaded. A duplicate key keeps the first
	 // name.
	 id++;
	 if(!levelNames.ContainsKey(id))
	 {
	    levelNames.Add(id, name);
	 }
      }

      public string GetLevelName(int id)
      {
	 if(!levelNames.ContainsKey(id))
	    return null;
	 
	 return levelNames[id];
      }

      public string GetNextLevelName()
      {
	 return GetLevelName(UnityEngine.Application.loadedLevel + 1);
      }
      
      public void FixedUpdate()
      {
	 
      }
      
      public void ApplicationPause()
      {
	 
      }

      public void ApplicationQuit()
      {

      }

      public void LoadLevel(string levelName)
      {
	 if(LevelUnloaded != null)
	    LevelUnloaded(UnityEngine.Application.loadedLevelName);
	 
	 LastLoadedLevelIndex = UnityEngine.Application.loadedLevel;
	 UnityEngine.Application.LoadLevel(levelName);
	 
	 System.GC.Collect();
	 
	 if(LevelLoaded != null)
	    LevelLoaded(levelName);
      }
      
      
      public void LoadNextLevel()
      {
	 LoadLevel(GetNextLevelName());
      }
      
      public void ReloadLevel()
      {
	 LoadLevel(UnityEngine.Application.loadedLevelName);
      }

      public void LoadLevelSelector()
      {
	 LoadLevel(LevelSelector);
      }
      
      private IDictionary<int, string> levelNames;
      
      public const string LevelSelector = "SeletorFasesMundial";
   }
}
