/*
 * Draws a sprite in place of the hidden system cursor and moves it to the mouse every frame. Each
 * Set method stores a sprite, offset and scale as the current look; while the left button is held,
 * the base look gives way to a pressed sprite and new looks wait until release.
 */
using UnityEngine;

public class UICursor : MonoBehaviour
{
    public static UICursor Instance;

    [Header("Cursor Image")]
    public UnityEngine.UI.Image cursorImage;

    public RectTransform cursorRect;
    public Canvas canvas;

    [Header("Base Cursor")]
    public Sprite baseSprite;
    public Vector2 baseOffset = Vector2.zero;
    public float baseScale = 1f;

    [Header("Tool Cursors")]
    public Sprite needleSprite;
    public Vector2 needleOffset = Vector2.zero;
    public float needleScale = 1f;

    public Sprite spongeSprite;
    public Vector2 spongeOffset = Vector2.zero;
    public float spongeScale = 1f;

    public Sprite seaweedSprite;
    public Vector2 seaweedOffset = Vector2.zero;
    public float seaweedScale = 1f;

    public Sprite iceSprite;
    public Vector2 iceOffset = Vector2.zero;
    public float iceScale = 1f;

    public Sprite fishSprite;
    public Vector2 fishOffset = Vector2.zero;
    public float fishScale = 1f;

    [Header("Click State")]
    public Sprite pressedSprite;
    public Vector2 pressedOffset = Vector2.zero;
    public float pressedScale = 1f;

    [Header("Base Size")]
    public Vector2 baseSize = new Vector2(64, 64);

    private Sprite currentSprite;
    private Vector2 currentOffset;
    private float currentScale;
    private bool isPressed;
    private bool baseActive = true;

    void Awake()
    {
        Instance = this;
        // Hidden because the image drawn by this component stands in for it.
        Cursor.visible = false;
        SetBase();
    }

    void Update()
    {
        if (cursorRect == null || canvas == null) return;

        Vector2 mouseScreen = Input.mousePosition;

        // Overlay canvases take screen coordinates directly; other modes convert the mouse into
        // the canvas rectangle through its world camera.
        if (canvas.renderMode == RenderMode.ScreenSpaceOverlay)
        {
            cursorRect.position = mouseScreen;
        }
        else
        {
            Vector2 localPoint;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(
                canvas.transform as RectTransform,
                mouseScreen,
                canvas.worldCamera,
                out localPoint
            );
            cursorRect.localPosition = localPoint;
        }

        if (Input.GetMouseButtonDown(0))
        {
            isPressed = true;

            // Tool cursors keep their own sprite while pressed.
            if (baseActive && pressedSprite != null)
                ApplyVisual(pressedSprite, pressedOffset, pressedScale);
        }

        if (Input.GetMouseButtonUp(0))
        {
            isPressed = false;

            // Release restores whatever look was stored last, including one set during the press.
            ApplyVisual(currentSprite, currentOffset, currentScale);
        }
    }

    public void SetBase() => Apply(baseSprite, baseOffset, baseScale);
    public void SetNeedle() => Apply(needleSprite, needleOffset, needleScale);
    public void SetSponge() => Apply(spongeSprite, spongeOffset, spongeScale);
    public void SetSeaweed() => Apply(seaweedSprite, seaweedOffset, seaweedScale);
    public void SetIce() => Apply(iceSprite, iceOffset, iceScale);
    public void SetFish() => Apply(fishSprite, fishOffset, fishScale);

    private void Apply(Sprite sprite, Vector2 offset, float scale)
    {
        currentSprite = sprite;
        currentOffset = offset;
        currentScale = scale;

        // Compared by sprite, so a tool sharing the base sprite also counts as base.
        baseActive = (sprite == baseSprite);

        // During a press the look is only stored; the release applies it.
        if (isPressed) return;

        ApplyVisual(sprite, offset, scale);
    }

    private void ApplyVisual(Sprite sprite, Vector2 offset, float scale)
    {
        if (cursorImage != null)
            cursorImage.sprite = sprite;

        if (cursorRect != null)
        {
            // The offset is in pixels from the bottom-left and becomes a pivot fraction: base 64
            // by 64 at scale 0.5 gives 32 by 32, and offset (16, 8) gives pivot (0.5, 0.25).
            Vector2 size = baseSize * scale;
            cursorRect.sizeDelta = size;

            // A zero or negative scale leaves the pivot as it was, avoiding a division by zero.
            if (size.x > 0 && size.y > 0)
                cursorRect.pivot = new Vector2(offset.x / size.x, offset.y / size.y);
        }
    }
}
