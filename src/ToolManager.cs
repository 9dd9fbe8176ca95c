/*
 * Holds the scene's tool instances and switches them all off at once; the static Instance is
 * whichever ToolManager ran Awake last.
 */
using UnityEngine;

public class ToolManager : MonoBehaviour
{
    public static ToolManager Instance;

    public NeedleTool needle;
    public SpongeTool sponge;
    public SeaweedTool seaweed;
    public IceTool ice;
    public FishTool fish;

    void Awake()
    {
        Instance = this;
    }

    public void DeactivateAll()
    {
        // Unassigned tools are skipped.
        if (needle != null) needle.ForceDeactivate();
        if (sponge != null) sponge.ForceDeactivate();
        if (seaweed != null) seaweed.ForceDeactivate();
        if (ice != null) ice.ForceDeactivate();
        if (fish != null) fish.ForceDeactivate();
    }
}
