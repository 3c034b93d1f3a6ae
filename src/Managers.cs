/*
 * Holds one instance of each manager in a static registry keyed by type, created and initialized
 * on the first Get call. The MonoBehaviour forwards Unity's per-frame Update as FixedUpdate to
 * every registered manager, and does the same for pause and quit.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Managers;
using System;

/// <summary>
/// Global MonoBehaviour object that can be accessed from any script.
/// </summary>
public sealed class Managers : MonoBehaviour
{
	private static IDictionary<Type, IManager> managers;
	private static bool isInitialized;
	private static Managers instance;

        public int id;

        private void Awake() {
          if(managers == null) {
            managers = new Dictionary<Type, IManager>();
          }
          instance = this;
        }
	/// <summary>
	/// Registers all managers by the proper order.
	/// </summary>
	public static void RegisterManagers()
	{
            // isInitialized is set before registering, so a manager's Init that calls Get returns
            // here instead of registering again.
            if(isInitialized)
            {
		return;
	    }
	    
	    isInitialized = true;
	    
	    if(managers == null)
	    {
		managers = new Dictionary<Type, IManager>();
	    }
	    
	    Debug.Log("Registering managers...");

	    RegisterManager<InteractionManager>();
	    RegisterManager<TweenerManager>();
	    RegisterManager<ControllerManager>();
	    RegisterManager<LevelManager>();
	    RegisterManager<CheckpointManager>();
	    RegisterManager<SaveManager>();
	    RegisterManager<FacebookManager>();

	    // Init runs only after all seven managers are added, so any Init can fetch another
	    // manager.
	    foreach(var mgr in managers)
	    {
		mgr.Value.Init();// We doen't include Awake() because the order is defined by RegisterManagers()
	    }
	}
	
	private static void RegisterManager<TManager>() where TManager : class, IManager, new()
	{
	    var type = typeof(TManager);
	    var manager = new TManager();
	    
	    Debug.Log("Registering manager [" + type.FullName + "]...");
	    
            // Dictionary.Add throws on a type registered twice.
            managers.Add(type, manager);
	}
	
	public static TManager Get<TManager>()
	      where TManager : class, IManager
	{
	    RegisterManagers();
	    // A type not registered above throws KeyNotFoundException.
	    return managers[typeof(TManager)] as TManager;
	}

	/// <summary>
	/// Until some code calls Get, the registry is empty and this loop does nothing. After that, it
	/// drives every manager's FixedUpdate once per frame.
	/// </summary>
	void Update()
	{
	  foreach(var mgr in managers)
	  {
	    mgr.Value.FixedUpdate();
	  }
	}

	void OnApplicationQuit()
	{
		foreach (var mgr in managers)
		{
			mgr.Value.ApplicationQuit();
		}
	}

	void OnApplicationPause()
	{
		foreach (var mgr in managers)
		{
			mgr.Value.ApplicationPause();
		}
	}
}
