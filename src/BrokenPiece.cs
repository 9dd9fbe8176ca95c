/*
 * Lets the player drag this object with the left mouse button and drop it near a snap target,
 * where it locks in place; a drop farther away sends it back to its start position. Seal then
 * freezes a snapped piece. ResetPiece, or a later re-enable, restores the start pose cached in
 * Awake and clears all flags.
 */
using UnityEngine;

public class BrokenPiece : MonoBehaviour
{
    public Transform snapTarget;
    public float snapDistance = 0.5f;

    private Vector3 startLocalPosition;
    private Quaternion startLocalRotation;
    private bool snapped;
    private bool isSealed;
    private bool dragging;

    private bool initialised;

    private void Awake()
    {
        CacheStart();
    }

    private void OnEnable()
    {
        // On the first enable Awake has only just cached the pose, so this has a real effect only
        // on later re-enables, where it undoes any drag, snap or seal.
        if (initialised)
        {
            transform.localPosition = startLocalPosition;
            transform.localRotation = startLocalRotation;
            snapped = false;
            isSealed = false;
            dragging = false;
        }
    }

    private void CacheStart()
    {
        if (initialised) return;
        startLocalPosition = transform.localPosition;
        startLocalRotation = transform.localRotation;
        initialised = true;
    }

    private void Update()
    {
        if (isSealed) return;
        if (GameManager.Instance != null && !GameManager.Instance.IsFocused()) return;

        if (Input.GetMouseButtonDown(0) && !snapped)
        {
            TryStartDrag();
        }

        if (Input.GetMouseButton(0) && dragging)
        {
            DragWithCursor();
        }

        if (Input.GetMouseButtonUp(0) && dragging)
        {
            EndDrag();
        }
    }

    private void TryStartDrag()
    {
        Vector2 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // A zero-direction RaycastAll acts as a point test, so this piece is found under the
        // cursor even when other colliders overlap it.
        RaycastHit2D[] hits = Physics2D.RaycastAll(mousePos, Vector2.zero);
        foreach (var hit in hits)
        {
            if (hit.collider != null && hit.collider.gameObject == gameObject)
            {
                dragging = true;
                return;
            }
        }
    }

    private void DragWithCursor()
    {
        Vector3 mouseWorld = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        mouseWorld.z = 0;
        transform.position = mouseWorld;
    }

    private void EndDrag()
    {
        dragging = false;
        float distance = Vector2.Distance(transform.position, snapTarget.position);
        // With snapDistance 0.5, for example, a drop 0.4 units from the target snaps into place
        // and a drop 0.6 units away returns to the start position.
        if (distance <= snapDistance)
        {
            transform.position = snapTarget.position;
            snapped = true;
        }
        else
        {
            transform.localPosition = startLocalPosition;
        }
    }

    public bool IsSnapped()
    {
        return snapped;
    }

    public void Seal()
    {
        if (!snapped || isSealed) return;
        isSealed = true;
    }

    public void ResetPiece()
    {
        transform.localPosition = startLocalPosition;
        transform.localRotation = startLocalRotation;
        snapped = false;
        isSealed = false;
        dragging = false;
    }
}
