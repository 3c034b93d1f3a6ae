using UnityEngine;

namespace Assets.Scripts.View
{
	/// <summary>
	/// The HUD's minimap ("Minimap"); the level reaches it through ControllerManager and calls
	/// nothing of it.
	/// </summary>
	public class MinimapController : MonoBehaviour
	{
	}
}
