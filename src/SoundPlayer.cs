/*
 * Plays the merge sound with a pitch that rises linearly with the merged type: type 1 gives about
 * 0.58 and type 10 about 2.22.
 */
using UnityEngine;

public class SoundPlayer : MonoBehaviour
{
    public AudioSource src;
    public AudioClip mergeSound;
    private float multiplier = 0.18181819f;
    private float floor = 0.4f;
    public void PlayMergeSound(float mergedType)
    {
        src.clip = mergeSound;
        src.pitch = (mergedType*multiplier) + floor;
        Debug.Log(src.pitch);
        src.Play();
    }
}
