// Stand-in for 2D Toolkit's tk2dUISoundItem: the click sound of a UI item.
using UnityEngine;

/// <summary>
/// Click sound of a button; here only its enabled flag matters.
/// </summary>
public class tk2dUISoundItem : MonoBehaviour
{
}
