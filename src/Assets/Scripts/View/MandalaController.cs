using UnityEngine;

namespace Assets.Scripts.View
{
	/// <summary>
	/// The HUD's character selection ("MandalaSelecao"); the level reaches it through
	/// ControllerManager and calls nothing of it.
	/// </summary>
	public class MandalaController : MonoBehaviour
	{
	}
}
