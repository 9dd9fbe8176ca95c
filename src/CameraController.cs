/*
 * Switches Cinemachine cameras by giving the chosen one the active priority and the one it
 * replaces the inactive one, with a move sound on each real change. Coral cameras sit in an array
 * parallel to the corals; NextCoral and PreviousCoral step around it, skip dead corals and hand
 * the new coral to GameManager. Start opens on the main menu camera.
 */
using UnityEngine;
using FMODUnity;
using Unity.Cinemachine;

public class CameraController : MonoBehaviour
{
    public int inactivePriority;
    public int activePriority = 20;

    public CinemachineCamera mainMenuCam;
    public CinemachineCamera overviewCam;
    public CinemachineCamera endGameCam;

    [Header("Coral Cameras (in order)")]
    public CinemachineCamera[] coralCameras;

    [Header("Corals (same order as Coral Cameras)")]
    public Coral[] corals;

    private int currentCoralIndex;

    private CinemachineCamera currentCam;

    [Header("FMOD")]
    public EventReference cameraMoveSFX;

    void Start()
    {
        MainMenu();
    }

    public void Focus(CinemachineCamera target)
    {
        // Refocusing the current camera does nothing, so no sound plays.
        if (currentCam == target) return;

        if (currentCam != null)
            currentCam.Priority = inactivePriority;

        target.Priority = activePriority;

        currentCam = target;

        // Records the index when the target is a coral camera, so stepping resumes from a coral
        // focused by a click; other cameras leave the index as it was.
        if (coralCameras != null)
        {
            for (int i = 0; i < coralCameras.Length; i++)
            {
                if (coralCameras[i] == target)
                {
                    currentCoralIndex = i;
                    break;
                }
            }
        }

        PlayCameraMoveSFX();
    }

    public void MainMenu() => Focus(mainMenuCam);

    public void Overview() => Focus(overviewCam);

    public void EndGame() => Focus(endGameCam);

    public void NextCoral()
    {
        if (coralCameras == null || coralCameras.Length == 0) return;

        // Counts steps so that the view stays put after one full lap with no live coral. Corals
        // that are null or beyond the corals array count as alive. Example with three cameras,
        // index 2 and coral 0 dead: the index wraps to 0, is skipped, and lands on 1.
        int safety = 0;
        do
        {
            currentCoralIndex++;
            if (currentCoralIndex >= coralCameras.Length)
                currentCoralIndex = 0;

            safety++;
            if (safety > coralCameras.Length) return;
        }
        while (corals != null && currentCoralIndex < corals.Length && corals[currentCoralIndex] != null && corals[currentCoralIndex].IsDead());

        Focus(coralCameras[currentCoralIndex]);
        SyncFocusedCoral();
    }

    public void PreviousCoral()
    {
        if (coralCameras == null || coralCameras.Length == 0) return;

        int safety = 0;
        do
        {
            currentCoralIndex--;
            if (currentCoralIndex < 0)
                currentCoralIndex = coralCameras.Length - 1;

            safety++;
            if (safety > coralCameras.Length) return;
        }
        while (corals != null && currentCoralIndex < corals.Length && corals[currentCoralIndex] != null && corals[currentCoralIndex].IsDead());

        Focus(coralCameras[currentCoralIndex]);
        SyncFocusedCoral();
    }

    private void SyncFocusedCoral()
    {
        // Nothing is handed over when the index has no matching coral.
        if (corals == null || currentCoralIndex >= corals.Length) return;

        Coral c = corals[currentCoralIndex];
        if (c != null && GameManager.Instance != null)
        {
            GameManager.Instance.SwapFocusedCoral(c);
        }
    }

    private void PlayCameraMoveSFX()
    {
        if (!cameraMoveSFX.IsNull)
            RuntimeManager.PlayOneShot(cameraMoveSFX);
    }
}
