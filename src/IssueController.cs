/*
 * Shows one coral's condition: either one of five issue objects or the healthy state.
 * ActivateRandomIssue hides every issue, turns on a random one, resets the variation and repair
 * parts under it, and hides the healthy state; ClearIssue hides every issue and shows the healthy
 * state again.
 */
using UnityEngine;

public class IssueController : MonoBehaviour
{
    /// <summary>
    /// Values run 0 to 4 in order, matching the integer range drawn in ActivateRandomIssue.
    /// </summary>
    public enum IssueType
    {
        Garbage,
        Ink,
        Broken,
        Hot,
        Fish
    }

    public ParticleSystem healthyPoof;
    public GameObject healthyState;

    public GameObject garbageIssue;
    public GameObject inkIssue;
    public GameObject brokenIssue;
    public GameObject hotIssue;
    public GameObject fishIssue;

    private IssueType currentIssue;

    void Start()
    {
        // Starts with no issue showing and the healthy state visible.
        ClearIssue();
    }

    public void ActivateRandomIssue()
    {
        ClearAll();

        // The integer Random.Range excludes its upper bound, so the draw is 0 to 4.
        int issueIndex = UnityEngine.Random.Range(0, 5);
        currentIssue = (IssueType)issueIndex;

        GameObject target = GetIssueObject(currentIssue);

        if (target != null)
        {
            target.SetActive(true);
            // Reset runs after activation so the object is active when its components are looked
            // up.
            ResetIssue(target);
        }

        if (healthyState != null)
            healthyState.SetActive(false);

        Debug.Log(name + " issue: " + currentIssue);
    }

    public void ClearIssue()
    {
        ClearAll();

        if (healthyState != null)
            healthyState.SetActive(true);
    }

    void ClearAll()
    {
        if (garbageIssue != null) garbageIssue.SetActive(false);
        if (inkIssue != null) inkIssue.SetActive(false);
        if (brokenIssue != null) brokenIssue.SetActive(false);
        if (hotIssue != null) hotIssue.SetActive(false);
        if (fishIssue != null) fishIssue.SetActive(false);
    }

    void ResetIssue(GameObject issueObject)
    {
        ErasableSprite erasable = issueObject.GetComponentInChildren<ErasableSprite>();
        if (erasable != null)
            erasable.ResetInk();

        GarbageVariation garbage = issueObject.GetComponent<GarbageVariation>();
        if (garbage != null)
            garbage.PickRandom();

        // Passing true also finds algae under inactive children, which the lookups without it
        // would skip.
        AlgaeVariation algae = issueObject.GetComponentInChildren<AlgaeVariation>(true);
        if (algae != null)
            algae.PickRandom();

        BrokenVariation branch = issueObject.GetComponent<BrokenVariation>();
        if (branch != null)
        {
            branch.PickRandom();
            // Pieces are reset after a new branch is picked, inactive ones included.
            foreach (BrokenPiece p in issueObject.GetComponentsInChildren<BrokenPiece>(true))
                if (p != null) p.ResetPiece();
        }
    }

    GameObject GetIssueObject(IssueType type)
    {
        switch (type)
        {
            case IssueType.Garbage: return garbageIssue;
            case IssueType.Ink:     return inkIssue;
            case IssueType.Broken:  return brokenIssue;
            case IssueType.Hot:     return hotIssue;
            case IssueType.Fish:    return fishIssue;
            // Not reached from ActivateRandomIssue, whose draw covers every value.
            default: return null;
        }
    }

    public IssueType GetCurrentIssue()
    {
        return currentIssue;
    }

    public void HideHealthy()
    {
        if (healthyState != null)
            healthyState.SetActive(false);
    }

    public void PlayHealthyPoof()
    {
        if (healthyPoof != null)
            healthyPoof.Play();
    }
}
