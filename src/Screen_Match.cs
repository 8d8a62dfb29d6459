/*
 * Sets the orthographic camera size once at start, using the width-to-height aspect ratio.
 */
using UnityEngine;

public class Screen_Match : MonoBehaviour
{
    public Camera cam;

    private void Start()
    {
        if(cam.aspect >= 0.75f)
        {
            cam.orthographicSize = 8f;
            Debug.Log("3:4");
        }
        else if(cam.aspect < 0.56)
        {
            cam.orthographicSize = 9.8f;
            Debug.Log("< 9:16");
        }
        else
        {
            cam.orthographicSize = 8f;
            Debug.Log("9:16");
        }
    }
}
