/*
 * Shows a frame-rate readout when isFPS is set, and offers a static logging helper that writes by
 * log type only in debug builds.
 */
using UnityEngine;
using UnityEngine.UI;

public class MiscManager : MonoBehaviour
{
    int frameCount;
    float dt;

    float fps;
    float updateRate = 4f;  // 4 updates per sec.
    public Text fpsLabel;
    public bool isFPS;

    /// <summary>
    /// Frames are counted until more than a quarter second has built up; for example, 15 frames
    /// over 0.26 s gives 57.69 FPS.
    /// </summary>
    void Update()
    {
        if (isFPS == true)
        {
            frameCount++;
            dt += Time.deltaTime;
            if (dt > 1f / updateRate)
            {
                fps = frameCount / dt;
                frameCount = 0;
                // Only one interval is subtracted, so the leftover 0.01 s carries into the next
                // window while the frame count restarts at zero.
                dt -= 1f / updateRate;

                fpsLabel.text = "FPS: " + fps.ToString("F2");
            }
        }
    }
    /// <summary>
    /// Writes obj as a log, warning or error by type, in debug builds only.
    /// </summary>
    public static void DebugLog(object obj, eLogType type = eLogType.TYPE_DEFAULT)
    {
        if (Debug.isDebugBuild)
        {
            switch (type)
            {
                case eLogType.TYPE_WARNING:
                    Debug.LogWarning(obj);
                    break;
                case eLogType.TYPE_ERROR:
                    Debug.LogError(obj);
                    break;
                default:
                    Debug.Log(obj);
                    break;
            }
        }
    }
}
