using UnityEngine;

/// <summary>
/// The scale that WeightScaleActivator caches; nothing of it is called.
/// </summary>
public class WeightScaleControler : MonoBehaviour
{
}
