/*
 * Base component whose Start clears faseLiberada, overriding any inspector value.
 */
using UnityEngine;

public abstract class StatusFase : MonoBehaviour
{
    public bool faseLiberada;

    void Start()
    {
        faseLiberada = false;
    }
}
