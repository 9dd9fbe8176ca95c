/*
 * Lets the player wipe a sprite away at runtime. Awake copies the sprite's region into a private
 * RGBA32 texture and swaps in a sprite built from it, so edits never touch the source asset.
 * EraseAtWorldPoint zeroes alpha in a disc of pixels. Once the erased share of the originally
 * opaque pixels reaches the threshold, the healthy visual replaces the dirty one. ResetInk undoes
 * this.
 */
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
public class ErasableSprite : MonoBehaviour
{
    private SpriteRenderer spriteRenderer;

    private Texture2D runtimeTexture;
    private Sprite runtimeSprite;
    public GameObject cleanedSprite;
    public GameObject healthySprite; 

    private Color[] originalPixels;
    /// <summary>
    /// Pixels above 0.1 alpha at setup; erasedPixels counts only those later zeroed, so their ratio
    /// is the clean progress.
    /// </summary>
    private int totalOpaquePixels;
    private int erasedPixels;
    private bool isClean;

    private int texWidth;
    private int texHeight;

    void Awake()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();

        // If either check fails, runtimeTexture stays null and both erasing and resetting do
        // nothing.
        if (spriteRenderer.sprite == null)
        {
            Debug.LogWarning(name + " has no sprite assigned");
            return;
        }

        if (!spriteRenderer.sprite.texture.isReadable)
        {
            Debug.LogWarning(name + " texture is not Read/Write enabled");
            return;
        }

        SetupEditableTexture();
    }

    void SetupEditableTexture()
    {
        Sprite sourceSprite = spriteRenderer.sprite;
        Texture2D source = sourceSprite.texture;

        Rect rect = sourceSprite.textureRect;

        int startX = Mathf.RoundToInt(rect.x);
        int startY = Mathf.RoundToInt(rect.y);
        texWidth = Mathf.RoundToInt(rect.width);
        texHeight = Mathf.RoundToInt(rect.height);

        originalPixels = source.GetPixels(startX, startY, texWidth, texHeight);

        runtimeTexture = new Texture2D(
            texWidth,
            texHeight,
            TextureFormat.RGBA32,
            false
        );

        runtimeTexture.filterMode = source.filterMode;
        runtimeTexture.SetPixels(originalPixels);
        runtimeTexture.Apply();

        // Sprite.Create wants a normalized pivot but sourceSprite.pivot is in pixels: (100, 50) on
        // a 200 by 100 rect gives (0.5, 0.5).
        Vector2 pivot = new Vector2(
            sourceSprite.pivot.x / texWidth,
            sourceSprite.pivot.y / texHeight
        );

        Rect spriteRect = new Rect(0, 0, texWidth, texHeight);

        spriteRenderer.sprite = runtimeSprite = Sprite.Create(
            runtimeTexture,
            spriteRect,
            pivot,
            sourceSprite.pixelsPerUnit
        );

        foreach (Color c in originalPixels)
        {
            if (c.a > 0.1f)
                totalOpaquePixels++;
        }
    }

    public void EraseAtWorldPoint(Vector2 worldPoint, int radius, float cleanThreshold)
    {
        if (isClean)
            return;

        if (runtimeTexture == null)
            return;

        Vector2 localPoint = transform.InverseTransformPoint(worldPoint);

        float pixelsPerUnit = spriteRenderer.sprite.pixelsPerUnit;

        // Local (0, 0) is the pivot, kept in pixels; with it at the centre, 100 pixels per unit and
        // width 200, local x 0.5 maps to pixel 150.
        int centerX = Mathf.RoundToInt(localPoint.x * pixelsPerUnit + spriteRenderer.sprite.pivot.x);
        int centerY = Mathf.RoundToInt(localPoint.y * pixelsPerUnit + spriteRenderer.sprite.pivot.y);

        bool changed = false;

        // Radius 12 scans 25 by 25 pixels and keeps those with x*x + y*y at most 144; pixels off
        // the texture are skipped.
        for (int y = -radius; y <= radius; y++)
        {
            for (int x = -radius; x <= radius; x++)
            {
                if (x * x + y * y > radius * radius)
                    continue;

                int pixelX = centerX + x;
                int pixelY = centerY + y;

                if (pixelX < 0 || pixelX >= texWidth)
                    continue;

                if (pixelY < 0 || pixelY >= texHeight)
                    continue;

                Color c = runtimeTexture.GetPixel(pixelX, pixelY);

                // Zeroed pixels fall below the cut-off, so repeat passes never count them twice.
                if (c.a > 0.1f)
                {
                    c.a = 0f;
                    runtimeTexture.SetPixel(pixelX, pixelY, c);
                    erasedPixels++;
                    changed = true;
                }
            }
        }

        // One Apply per call uploads all edits, and progress is checked only when something
        // changed.
        if (changed)
        {
            runtimeTexture.Apply();
            CheckCleanProgress(cleanThreshold);
        }
    }

    void CheckCleanProgress(float cleanThreshold)
    {
        // A fully transparent sprite never becomes clean, and no division by zero occurs.
        if (totalOpaquePixels == 0)
            return;

        // With 1000 opaque pixels and a threshold of 0.9, cleaning completes at 900 erased.
        float percent = (float)erasedPixels / totalOpaquePixels;

        if (percent >= cleanThreshold)
        {
            // Later erase calls return early, so OnCleaned runs once until ResetInk.
            isClean = true;
            OnCleaned();
        }
    }

    void OnCleaned()
    {
        if (cleanedSprite != null)
            cleanedSprite.SetActive(false);

        if (healthySprite != null)
            healthySprite.SetActive(true);

        Coral coral = GetComponentInParent<Coral>();
        if (coral != null)
            coral.OnFixed();
    }

    /// <summary>
    /// The runtime texture and sprite belong to this component and are destroyed with it.
    /// </summary>
    void OnDestroy()
    {
        if (runtimeSprite != null)
            Destroy(runtimeSprite);

        if (runtimeTexture != null)
            Destroy(runtimeTexture);
    }

    public void ResetInk()
    {
        if (runtimeTexture == null)
            return;

        runtimeTexture.SetPixels(originalPixels);
        runtimeTexture.Apply();

        erasedPixels = 0;
        isClean = false;

        if (cleanedSprite != null)
            cleanedSprite.SetActive(true);

        if (healthySprite != null)
            healthySprite.SetActive(false);
    }
}
