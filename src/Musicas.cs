/*
 * When the object starts, plays the named music clip and sets the global volume to full.
 */
using UnityEngine;

public class Musicas : MonoBehaviour
{
    public string nomeClip;

    void Start()
    {
        AudioController.PlayMusic(nomeClip);
		AudioController.SetGlobalVolume(1.0f);
    }

    void Update()
    {
        
    }
}
