using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.View
{
	/// <summary>
	/// The pause menu of a level ("MenuPausa"): its children are the menu, shown or hidden by
	/// ToggleMenu; game time stops while it is shown. It also keeps the level's candies.
	/// </summary>
	public class GameMenuController : MonoBehaviour
	{
		private readonly List<CandyController> candies = new List<CandyController>();

		public bool IsShown { get; private set; }

		public IList<CandyController> Candies
		{
			get { return candies; }
		}

		void Awake()
		{
			SetChildrenActive(false);
		}

		public void ToggleMenu()
		{
			IsShown = !IsShown;
			SetChildrenActive(IsShown);
			Time.timeScale = IsShown ? 0 : 1;
		}

		/// <summary>
		/// Game time runs again when the level that the menu paused is left.
		/// </summary>
		void OnDestroy()
		{
			if (IsShown)
				Time.timeScale = 1;
		}

		public void RegisterCandy(CandyController candy)
		{
			if (!candies.Contains(candy))
				candies.Add(candy);
		}

		private void SetChildrenActive(bool active)
		{
			foreach (Transform child in transform)
			{
				child.gameObject.SetActive(active);
			}
		}
	}
}
