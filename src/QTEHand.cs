/*
 * Tracks every trigger collider currently overlapping the hand and reports whether any active one
 * has the success tag, so hidden hit points can stay in the set without counting.
 */
using System.Collections.Generic;
using UnityEngine;

public class QTEHand : MonoBehaviour
{
    public string successTag = "QTE_Success";

    private HashSet<Collider2D> overlapping = new HashSet<Collider2D>();

    private void OnTriggerEnter2D(Collider2D other) { overlapping.Add(other); }
    private void OnTriggerExit2D(Collider2D other) { overlapping.Remove(other); }

    public bool IsOverHitPoint()
    {
        foreach (var c in overlapping)
        {
            if (c != null && c.gameObject.activeInHierarchy && c.CompareTag(successTag))
                return true;
        }
        return false;
    }
}
