using UnityEngine;
using FMODUnity;

public class AlertPulse : MonoBehaviour
{
    public Coral coral;

    [Header("Health Thresholds")]
    public float highThreshold = 75f;
    public float midThreshold = 25f;

    [Header("Pulse Speeds")]
    public float highSpeed = 1.5f;
    public float midSpeed = 3f;
    public float lowSpeed = 6f;

    [Header("Pulse Scale")]
    public float highAmount = 0.05f;
    public float midAmount = 0.1f;
    public float lowAmount = 0.2f;

    [Header("FMOD")]
    public EventReference pulseSFX;

    private Vector3 baseScale;
    private float lastPulseTime;
    private float pulseCooldown = 0.5f;

    void Awake()
    {
        baseScale = transform.localScale;
    }

    /// <summary>
    /// Each enable starts again from the rest size taken in Awake, so hiding the icon mid-pulse
    /// does not change it.
    /// </summary>
    void OnEnable()
    {
        transform.localScale = baseScale;
    }

    void Update()
    {
        if (coral == null) return;

        float health = coral.GetHealth();

        float speed;
        float amount;

        // Lower health gives faster and larger pulses. At 50 health with the defaults, the scale
        // swings between 0.9 and 1.1 of the base, with a period of about 2.1 s.
        if (health >= highThreshold)
        {
            speed = highSpeed;
            amount = highAmount;
        }
        else if (health >= midThreshold)
        {
            speed = midSpeed;
            amount = midAmount;
        }
        else
        {
            speed = lowSpeed;
            amount = lowAmount;
        }

        float wave = Mathf.Sin(Time.time * speed);

        float scale = 1f + wave * amount;
        transform.localScale = baseScale * scale;

        // The sound fires once near each wave peak. The 0.5 s cooldown outlasts the frames spent
        // above 0.95 (about 0.42 s at the high speed) and is shorter than the low speed's period.
        if (wave > 0.95f && Time.time - lastPulseTime > pulseCooldown)
        {
            PlayPulseSFX();
            lastPulseTime = Time.time;
        }
    }

    void PlayPulseSFX()
    {
        if (!pulseSFX.IsNull)
            RuntimeManager.PlayOneShot(pulseSFX);
    }
}
