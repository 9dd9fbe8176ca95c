/*
 * Hides every assigned broken variant and activates one picked at random; null entries are skipped
 * and an empty array leaves all of them hidden.
 */
using UnityEngine;

public class BrokenVariation : MonoBehaviour
{
    public GameObject[] brokenVersions;

    public void PickRandom()
    {
        foreach (GameObject version in brokenVersions)
        {
            if (version != null) version.SetActive(false);
        }
        if (brokenVersions.Length == 0) return;
        int r = Random.Range(0, brokenVersions.Length);
        if (brokenVersions[r] != null) brokenVersions[r].SetActive(true);
    }
}
