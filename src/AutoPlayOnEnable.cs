/*
 * Plays a particle system on each enable, except the first enable when skipFirstEnable is set and
 * any enable that follows SkipNextEnable; each skip is used up by the enable it suppresses.
 */
using UnityEngine;

public class AutoPlayOnEnable : MonoBehaviour
{
    public ParticleSystem particles;
    public bool skipFirstEnable = true;

    private bool isFirstEnable = true;
    private bool skipNextEnable;

    void Awake()
    {
        if (particles == null)
            particles = GetComponent<ParticleSystem>();
    }

    void OnEnable()
    {
        if (skipFirstEnable && isFirstEnable)
        {
            isFirstEnable = false;
            return;
        }

        if (skipNextEnable)
        {
            skipNextEnable = false;
            return;
        }

        if (particles != null)
            particles.Play();
    }

    public void SkipNextEnable()
    {
        skipNextEnable = true;
    }
}
