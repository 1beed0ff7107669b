/*
 * Each frame, shows the used heap in whole megabytes beside the device's total memory in MB.
 */
using UnityEngine;
using UnityEngine.UI;

public class DebugText : MonoBehaviour
{

    Text thisText;

    void Start()
    {
        thisText = GetComponent<Text>();
    }

    void Update()
    {
        thisText.text = "" + Profiler.usedHeapSize / (1024 * 1024) + " / " + SystemInfo.systemMemorySize + " MB";
    }
}
