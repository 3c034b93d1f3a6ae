// Stand-in for the Unity engine's Behaviour: a component that can be enabled and disabled.
namespace UnityEngine
{
	public class Behaviour : Component
	{
		private bool _enabled = true;

		/// <summary>On an awake, active MonoBehaviour, runs OnEnable or OnDisable at once.</summary>
		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled == value)
				{
					return;
				}
				_enabled = value;
				if (this is MonoBehaviour mb && mb.awoken && !destroyed && gameObject.activeInHierarchy)
				{
					Engine.SetEnabled(mb, value);
				}
			}
		}

		/// <summary>Alive, enabled and on an object active in the hierarchy.</summary>
		internal bool IsLive => !destroyed && _enabled && gameObject.activeInHierarchy;
	}
}
