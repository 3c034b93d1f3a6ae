/*
 * Implements the IManager lifecycle with empty bodies, so registering it adds an object whose
 * hooks do nothing.
 */
using Assets.Scripts.Model;
using UnityEngine;
using Assets.Scripts.View;
using Assets.Scripts.Utils;

namespace Assets.Scripts.Managers
{
	public class InteractionManager : IManager 
	{
		
		public void Init()
		{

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
	}
}
