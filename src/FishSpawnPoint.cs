/*
 * Marker component whose position FishTool uses as a coral's fish spawn point.
 */
using UnityEngine;

public class FishSpawnPoint : MonoBehaviour
{
}
