using UnityEngine;

/// <summary>
/// The base effect does nothing; scenes call Play to start an effect and Reset to put it back.
/// </summary>
public class MovieEffectBehaviour : MiniIniMoBehaviour
{
    /// <summary>
    /// Play the effect related with this behaviour
    /// </summary>
    public virtual void Play()
    {

    }

    /// <summary>
    /// Put once again in it's inial position and state
    /// </summary>
    public virtual void Reset()
    {

    }

}
