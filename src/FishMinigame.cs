/*
 * Runs one fish round per BeginMinigame call. It spawns a random fish prefab at the spawn point,
 * or at the coral when none is given, and hands the fish the tuning values and the algae target.
 * The fish calls back on success or loss. Every ending destroys the fish and notifies the fish
 * tool, and only success plays the sound and fixes the coral. The active flag lets the success and
 * loss endings act at most once per round.
 */
using UnityEngine;

public class FishMinigame : MonoBehaviour
{
    public GameObject[] fishPrefabs;

    public float forwardSpeed = -3f;
    public float thrustPower = 4f;
    public float gravity = 6f;

    public FishTool fishTool;

    [Header("FMOD")]
    public FMODUnity.EventReference reachAlgaeSFX;

    private FishController activeFish;
    private Coral currentCoral;
    private Transform algaeTarget;
    private bool active;

    public void BeginMinigame(Coral coral, Transform algae, Transform spawnPoint)
    {
        currentCoral = coral;
        algaeTarget = algae;
        active = true;

        Vector3 startPos = spawnPoint != null ? spawnPoint.position : coral.transform.position;

        // Integer Random.Range excludes the upper bound, so any index from 0 to Length-1 can be
        // chosen.
        GameObject prefab = fishPrefabs[Random.Range(0, fishPrefabs.Length)];
        GameObject fishObj = Instantiate(prefab, startPos, Quaternion.identity);

        activeFish = fishObj.GetComponent<FishController>();
        activeFish.Setup(this, forwardSpeed, thrustPower, gravity, algaeTarget);
    }

    public void ThrustUp()
    {
        if (!active || activeFish == null) return;
        activeFish.ThrustUp();
    }

    public void ThrustDown()
    {
        if (!active || activeFish == null) return;
        activeFish.ThrustDown();
    }

    public void OnReachedAlgae()
    {
        if (!active) return;
        active = false;
        if (!reachAlgaeSFX.IsNull)
        {
            FMODUnity.RuntimeManager.PlayOneShot(reachAlgaeSFX);
        }
        currentCoral.OnFixed();
        if (activeFish != null) Destroy(activeFish.gameObject);
        if (fishTool != null)fishTool.OnMinigameEnded();
    }

    public void OnFishLost()
    {
        if (!active) return;
        active = false;
        if (activeFish != null) Destroy(activeFish.gameObject);
        if (fishTool != null)fishTool.OnMinigameEnded();
    }

    public void StopMinigame()
    {
        active = false;
        if (activeFish != null) Destroy(activeFish.gameObject);
        if (fishTool != null) fishTool.OnMinigameEnded();
    }
}
