/*
 * Animates an element with optional effects built on the pose captured at each enable: a one-off
 * entrance pop followed by a steady scale pulse, plus a vertical bob and a rotation wobble. Scale
 * is rewritten every frame, while position and rotation are set only when their effect is enabled.
 */
using UnityEngine;

public class RankAnimation : MonoBehaviour
{
    [Header("Zoom Pulse")]
    public bool useZoom = true;
    public float zoomAmount = 0.1f;
    public float zoomSpeed = 2f;

    [Header("Bob")]
    public bool useBob;
    public float bobAmount = 5f;
    public float bobSpeed = 2f;

    [Header("Rotation Wobble")]
    public bool useRotation;
    public float rotationAmount = 5f;
    public float rotationSpeed = 1.5f;

    [Header("Entrance Pop")]
    public bool useEntrancePop = true;
    public float entranceScale = 1.5f;
    public float entranceDuration = 0.3f;

    private Vector3 baseScale;
    private Vector3 baseLocalPosition;
    private float entranceTime;

    private void OnEnable()
    {
        baseScale = transform.localScale;
        baseLocalPosition = transform.localPosition;
        entranceTime = 0f;
    }

    private void Update()
    {
        float t = Time.time;
        Vector3 scale = baseScale;

        if (useEntrancePop && entranceTime < entranceDuration)
        {
            entranceTime += Time.deltaTime;
            float progress = entranceTime / entranceDuration;
            // The pop follows half a sine wave that peaks at progress 0.5; with entranceScale 1.5,
            // the scale rises to 1.5 times base and then falls back toward base.
            float popOffset = Mathf.Sin(progress * Mathf.PI) * (entranceScale - 1f);
            scale = baseScale * (1f + popOffset);
        }

        // entranceTime advances only inside the pop branch, so the pulse starts only after
        // entranceTime reaches entranceDuration.
        if (useZoom && entranceTime >= entranceDuration)
        {
            float zoomOffset = 1f + Mathf.Sin(t * zoomSpeed) * zoomAmount;
            scale = baseScale * zoomOffset;
        }

        transform.localScale = scale;

        if (useBob)
        {
            float bob = Mathf.Sin(t * bobSpeed) * bobAmount;
            transform.localPosition = baseLocalPosition + new Vector3(0, bob, 0);
        }

        if (useRotation)
        {
            float angle = Mathf.Sin(t * rotationSpeed) * rotationAmount;
            transform.localEulerAngles = new Vector3(0, 0, angle);
        }
    }
}
