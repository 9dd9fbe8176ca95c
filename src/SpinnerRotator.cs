/*
 * Spins the object about its local Z axis at rotateSpeed degrees per second, independent of frame
 * rate.
 */
using UnityEngine;

public class SpinnerRotator : MonoBehaviour
{
    public float rotateSpeed = 30f; // Tweak until it looks right
    public bool spinClockwise = true;

    void Update()
    {
        float direction = spinClockwise ? -1f : 1f;
        transform.Rotate(0f, 0f, rotateSpeed * direction * Time.deltaTime);
    }
}
