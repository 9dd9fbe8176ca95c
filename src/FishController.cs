/*
 * Moves a fish at constant horizontal speed under gravity and tilts it toward its vertical
 * velocity. It stays inert until Setup sets active. Touching the algae target or a Fish-tagged
 * collider reports success to the minigame, and an OutOfBounds collider reports a loss.
 */
using UnityEngine;

public class FishController : MonoBehaviour
{
    private FishMinigame minigame;
    private float forwardSpeed;
    private float thrustPower;
    private float gravity;
    public float maxTiltAngle = 45f;
    public float tiltSpeed = 8f;
    private Transform algaeTarget;

    private float verticalVelocity;
    private bool active;

    public void Setup(FishMinigame owner, float forward, float thrust, float grav, Transform target)
    {
        Debug.Log(name + " Setup called");
        minigame = owner;
        forwardSpeed = forward;
        thrustPower = thrust;
        gravity = grav;
        algaeTarget = target;
        active = true;
    }

    private void Update()
    {
        if (!active) return;

        verticalVelocity -= gravity * Time.deltaTime;
        Vector3 move = new Vector3(forwardSpeed, verticalVelocity, 0) * Time.deltaTime;
        transform.position += move;

        // Tilt is ten degrees per unit of vertical speed, clamped; velocity -3 gives -30 degrees,
        // while -6 would give -60 and is clamped to -45 by default.
        float targetTilt = Mathf.Clamp(verticalVelocity * 10f, -maxTiltAngle, maxTiltAngle);
        float currentTilt = Mathf.LerpAngle(transform.eulerAngles.z, targetTilt, tiltSpeed * Time.deltaTime);
        transform.eulerAngles = new Vector3(0, 0, currentTilt);

        if (Input.GetMouseButtonDown(0)) ThrustUp();
        if (Input.GetKeyDown(KeyCode.DownArrow)) ThrustDown();
    }

    public void ThrustUp()
    {
        // Thrust replaces the velocity instead of adding to it, so each click gives the same lift
        // however fast the fish is falling.
        verticalVelocity = thrustPower;

    }

    public void ThrustDown()
    {
        verticalVelocity = -thrustPower;

    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        Debug.Log("Fish hit: " + other.name + " tag: " + other.tag);
        if (!active) return;

        if (other.transform == algaeTarget || other.CompareTag("Fish"))
        {
            active = false;
            minigame.OnReachedAlgae();
        }
        else if (other.CompareTag("OutOfBounds"))
        {
            active = false;
            minigame.OnFishLost();
        }
    }
}
