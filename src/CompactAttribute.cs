using UnityEngine;

/// <summary>
/// Inspector hint: the vector field is drawn on one line.
/// </summary>
public class CompactAttribute : PropertyAttribute
{
}
