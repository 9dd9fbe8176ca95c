/*
 * Logs the object's name with the current call stack each time it is disabled.
 */
using UnityEngine;

public class DebugSetActive : MonoBehaviour
{
    private void OnDisable()
    {
        Debug.Log(name + " was disabled. Stack trace:\n" + System.Environment.StackTrace);
    }
}
