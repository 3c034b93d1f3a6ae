// Stand-in for 2D Toolkit's tk2dUITweenItem: the press animation of a UI item.
using UnityEngine;

/// <summary>
/// Press animation of a button; here only its enabled flag matters.
/// </summary>
public class tk2dUITweenItem : MonoBehaviour
{
}
