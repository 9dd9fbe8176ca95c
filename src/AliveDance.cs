/*
 * Bobs a child transform up and down and rocks it about Z with two sine waves around the local
 * position captured at each enable. It does nothing when no transform is set.
 */
using UnityEngine;

public class AliveDance : MonoBehaviour
{
    [Header("Dance Motion")]
    public float bobAmount = 0.1f;
    public float bobSpeed = 4f;
    public float rotateAmount = 8f;
    public float rotateSpeed = 4f;
    public Transform danceTransform;

    private Vector3 baseLocalPosition;
    private float phaseOffset;

    void OnEnable()
    {
        if (danceTransform != null)
            baseLocalPosition = danceTransform.localPosition;

        // A random phase from 0 to 2π chosen at each enable keeps several copies from moving in
        // step.
        phaseOffset = Random.Range(0f, Mathf.PI * 2f);
    }

    void Update()
    {
        if (danceTransform == null) return;

        float t = Time.time;

        float yOffset = Mathf.Sin(t * bobSpeed + phaseOffset) * bobAmount;
        danceTransform.localPosition = baseLocalPosition + new Vector3(0f, yOffset, 0f);

        float rot = Mathf.Sin(t * rotateSpeed + phaseOffset) * rotateAmount;
        danceTransform.localEulerAngles = new Vector3(0f, 0f, rot);
    }
}
