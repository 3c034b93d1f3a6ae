using UnityEngine;

/// <summary>
/// Marks a "FloodEffect" collider that FloodTriggerActivator passes on.
/// </summary>
public class FloodTriggerController : MonoBehaviour
{
}
