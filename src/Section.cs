/*
 * Scene component holding a section's rectangle, an id and a lock flag that starts true.
 */
using UnityEngine;

public class Section : MonoBehaviour
{
			public Rect boundaries;
			public Rect Boundaries
			{
						get
						{
									return boundaries;
						}
			}

			public bool locked = true;
			public bool Locked
			{
						get
						{
									return locked;
						}
						set
						{
									locked = value;
						}
			}

			public int id;

}
