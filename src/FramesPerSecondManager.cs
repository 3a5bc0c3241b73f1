/*
 * Averages the frame rate over each UpdateInterval of real time and draws the latest result as an
 * on-screen label.
 */
using UnityEngine;

public class FramesPerSecondManager : MonoBehaviour {
    public bool IsShowFPS = true;
    public float UpdateInterval = 0.5f;

    private float accum;
    private int frames;
    private float timeleft;

    private string format = string.Empty;

    private void Awake () {
        timeleft = UpdateInterval;
    }

    void Update () {
        if (IsShowFPS) {
            timeleft -= Time.unscaledDeltaTime;
            // Each frame adds timeScale divided by the real frame time; at timeScale 1 and 0.02 s
            // that adds 50, so the shown value is the mean of these per-frame rates.
            accum += Time.timeScale / Time.unscaledDeltaTime;
            ++frames;
            if (timeleft <= 0.0) {
                float fps = accum / frames;
                format = string.Format("{0:F2} FPS", fps);
                // Counters restart each interval, and format keeps the last result until the next
                // one.
                timeleft = UpdateInterval;
                accum = 0.0f;
                frames = 0;
            }
        }
    }

    private void OnGUI () {
        if (IsShowFPS) {
            // Shows an empty label until the first interval has finished.
            GUI.Label(new Rect(0f, 100f, 200f, 20f), format);
        }
    }
}
