/*
 * Hides every assigned algae object, then shows one picked at random; null slots are skipped and
 * an empty array leaves all of them hidden.
 */
using UnityEngine;

public class AlgaeVariation : MonoBehaviour
{
    public GameObject[] algaePieces;

    public void PickRandom()
    {
        foreach (GameObject piece in algaePieces)
        {
            if (piece != null) piece.SetActive(false);
        }
        if (algaePieces.Length == 0) return;
        int r = Random.Range(0, algaePieces.Length);
        if (algaePieces[r] != null) algaePieces[r].SetActive(true);
    }
}
