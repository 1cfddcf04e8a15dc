/*
 * Stops every AudioSource in the wired actionAudios array when StopActionAudio is called.
 */
using UnityEngine;

public class AudioAction : MonoBehaviour
{
    public AudioSource[] actionAudios;

    public void StopActionAudio()
    {
        foreach (AudioSource audio in actionAudios)
        {
            audio.Stop();
        }
    }
}
