/*
 * Holds a global game-started flag and a helper that stops an AudioSource, then plays a clip once
 * from its start.
 */
using UnityEngine;

public class GameUtils : MonoBehaviour
{
    public static bool started = false;
    

    public static void playSound(AudioClip clip, AudioSource audioSource) {
        audioSource.Stop();
        audioSource.clip = clip;
        audioSource.time = 0f;
        audioSource.loop = false;
        audioSource.Play();
    }
}
