/*
 * Records whether a checkpoint was set and notifies subscribers on set and load. Its lifecycle
 * hooks are empty, so other code drives it.
 */
using System;
using UnityEngine;

namespace Assets.Scripts.Managers
{
	public class CheckpointManager : IManager {

		private bool hasSetCheckpoint;

		public event Action CheckpointSet;
		public event Action CheckpointLoaded;

		public void Init()
		{

		}
		public void FixedUpdate()
		{
			//logo todos os métodos terão se ser chamados por outra classe
		}

		public void ApplicationPause()
		{

		}

		public void ApplicationQuit()
		{

		}

		public void SetCheckpoint()
		{
			if(CheckpointSet != null)
				CheckpointSet();

			hasSetCheckpoint = true;
		}

		public bool LoadCheckpoint()
		{
			// Until SetCheckpoint has run once, this returns false without raising
			// CheckpointLoaded.
			if(!hasSetCheckpoint)
				return false;
			if(CheckpointLoaded != null)
				CheckpointLoaded();

			return true;
		}
	}
}
