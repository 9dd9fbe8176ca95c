/*
 * Plays a one-shot click sound on every left mouse press anywhere on screen, when a click event is
 * assigned.
 */
using UnityEngine;
using FMODUnity;

public class Mouseclick : MonoBehaviour
{
    [Header("FMOD")]
    public EventReference clickSFX;

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
            PlayClick();
    }

    void PlayClick()
    {
        if (!clickSFX.IsNull)
            RuntimeManager.PlayOneShot(clickSFX);
    }
}
