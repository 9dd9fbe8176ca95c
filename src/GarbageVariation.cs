/*
 * Hides every assigned garbage object, then shows one picked at random; null slots are skipped and
 * an empty array shows nothing.
 */
using UnityEngine;

public class GarbageVariation : MonoBehaviour
{
    public GameObject[] garbagePieces;

    public void PickRandom()
    {
        foreach (GameObject piece in garbagePieces)
        {
            if (piece != null) piece.SetActive(false);
        }
        if (garbagePieces.Length == 0) return;
        int r = Random.Range(0, garbagePieces.Length);
        if (garbagePieces[r] != null) garbagePieces[r].SetActive(true);
    }
}
