using UnityEngine;

/// <summary>
/// A trigger of the cargo elevator; the elevator only holds it.
/// </summary>
public class TriggerAcessor : MonoBehaviour
{
}
