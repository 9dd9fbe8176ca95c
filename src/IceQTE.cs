/*
 * Runs a timing quick-time event in which a hand spins at handSpeed degrees per second. Each click
 * or Space press must land while the hand overlaps the one visible hit point. A hit is counted and
 * moves the point elsewhere. Reaching requiredSuccesses hits fixes the coral, and any miss ends
 * the event. Every ending hides the panel and notifies the ice tool.
 */
using UnityEngine;

public class IceQTE : MonoBehaviour
{
    public float handSpeed = 120f;
    public int requiredSuccesses = 3;

    public GameObject qtePanel;
    public RectTransform hand;
    public GameObject[] hitPoints;
    public IceTool iceTool;

    private float handAngle;
    private int successCount;
    private int lastHitPointIndex = -1;
    private bool active;
    private Coral currentCoral;
    private QTEHand handDetector;
    private bool justOpened;

    private void Start()
    {
        qtePanel.SetActive(false);
        handDetector = hand.GetComponent<QTEHand>();
    }

    public void BeginQTE(Coral coral)
    {
        currentCoral = coral;
        successCount = 0;
        active = true;
        justOpened = true;
        lastHitPointIndex = -1;
        qtePanel.SetActive(true);
        ShowRandomPoint();
    }

    private void Update()
    {
        if (!active) return;

        handAngle -= handSpeed * Time.deltaTime;
        // Wrapping keeps the angle within (-360, 0] so it never grows without bound; for example,
        // -361 becomes -1.
        if (handAngle <= -360f) handAngle += 360f;
        hand.localEulerAngles = new Vector3(0, 0, handAngle);

        // Skipping input on the opening frame stops the click that opened the event from being
        // judged as an immediate miss.
        if (justOpened)
        {
            justOpened = false;
            return;
        }

        if (Input.GetKeyDown(KeyCode.Space) || Input.GetMouseButtonDown(0))
        {
            CheckHit();
        }
    }

    private void ShowRandomPoint()
    {
        foreach (var point in hitPoints)
        {
            if (point != null) point.SetActive(false);
        }
        if (hitPoints.Length == 0) return;
        int r;
        if (hitPoints.Length == 1)
        {
            r = 0;
        }
        else
        {
            // Rerolls until the index differs from the previous one, so with two or more points
            // the point always moves.
            do { r = Random.Range(0, hitPoints.Length); }
            while (r == lastHitPointIndex);
        }
        lastHitPointIndex = r;
        if (hitPoints[r] != null) hitPoints[r].SetActive(true);
    }

    private void CheckHit()
    {
        if (handDetector != null && handDetector.IsOverHitPoint())
        {
            successCount++;
            if (successCount >= requiredSuccesses) EndSuccess();
            else ShowRandomPoint();
        }
        else
        {
            EndFail();
        }
    }

    private void EndSuccess()
    {
        active = false;
        qtePanel.SetActive(false);
        currentCoral.OnFixed();
        if (iceTool != null) iceTool.OnQTEEnded();
    }

    private void EndFail()
    {
        active = false;
        qtePanel.SetActive(false);
        if (iceTool != null) iceTool.OnQTEEnded();
    }

    public void StopQTE()
    {
        active = false;
        if (qtePanel != null) qtePanel.SetActive(false);
        if (iceTool != null) iceTool.OnQTEEnded();
    }
}
