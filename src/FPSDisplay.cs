/*
 * Shows frame time and frames per second in a UI Text on the same object, smoothing the frame time
 * so the numbers do not jump.
 */
using UnityEngine;

public class FPSDisplay : MonoBehaviour
{
    float deltaTime;

    void Update()
    {
        // Moves the average a tenth of the way toward the latest frame time each frame.
        deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
    }

    void OnGUI()
    {

        int w = Screen.width, h = Screen.height;

        GUIStyle style = new GUIStyle();

        Rect rect = new Rect(0, 0, w, h * 2 / 100);
        style.alignment = TextAnchor.UpperLeft;
        style.fontSize = h * 2 / 100;
        style.normal.textColor = new Color(0.0f, 0.0f, 0.5f, 1.0f);
        float msec = deltaTime * 1000.0f;
        // For a smoothed 0.02 s this gives "20.0 ms (50 fps)".
        float fps = 1.0f / deltaTime;
        string text = string.Format("{0:0.0} ms ({1:0.} fps)", msec, fps);
        GetComponent<UnityEngine.UI.Text>().text = text;

    }
}
