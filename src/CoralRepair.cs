/*
 * Swaps a coral from its unhealthy visual to its healed visual once. This happens either by
 * sealing a snapped broken piece or directly through Cool, and the broken piece object is then
 * destroyed.
 */
using UnityEngine;

public class CoralRepair : MonoBehaviour
{
    public BrokenPiece brokenPiece;
    public GameObject unhealthyState;
    public GameObject healedState;

    private bool repaired;

    private void Start()
    {
        if (unhealthyState != null) unhealthyState.SetActive(true);
        if (healedState != null) healedState.SetActive(false);
    }

    public void TrySeal()
    {
        // repaired makes both entry points one-shot, so a second call does nothing.
        if (repaired) return;
        if (!brokenPiece.IsSnapped()) return;
        brokenPiece.Seal();
        OnRepaired();
    }

    public void Cool()
    {
        if (repaired) return;
        OnRepaired();
    }

    private void OnRepaired()
    {
        repaired = true;

        if (unhealthyState != null) unhealthyState.SetActive(false);
        if (healedState != null) healedState.SetActive(true);
        if (brokenPiece != null) Destroy(brokenPiece.gameObject);
    }
}
