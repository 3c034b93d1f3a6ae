using System.Linq;
using UnityEngine;

/// <summary>
/// Holds the level's Sections as children; the camera is kept inside the unlocked ones.
/// </summary>
public class SectionsController : MonoBehaviour
{
			public Section GetSection(int id)
			{
						return GetComponentsInChildren<Section>(true).FirstOrDefault(s => s.id == id);
			}

			/// <summary>
			/// The rectangle that holds every unlocked section.
			/// </summary>
			public Rect Boundaries
			{
						get
						{
									var unlocked = GetComponentsInChildren<Section>(true).Where(s => !s.Locked).ToArray();
									if (unlocked.Length == 0)
												return new Rect();

									return Rect.MinMaxRect(
												unlocked.Min(s => s.Boundaries.xMin),
												unlocked.Min(s => s.Boundaries.yMin),
												unlocked.Max(s => s.Boundaries.xMax),
												unlocked.Max(s => s.Boundaries.yMax));
						}
			}
}
