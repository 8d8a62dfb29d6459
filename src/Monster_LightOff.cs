/*
 * Switches a model between two looks whenever a raycast click hits the object carrying this
 * script. State 1 uses Material[0] with Light active; state 0 uses Material[1] with Light hidden.
 */
using UnityEngine;

public class Monster_LightOff : MonoBehaviour
{
    public SkinnedMeshRenderer Render;
    public Material[] Material;
    public Camera camera;
    public GameObject Light;
    /// <summary>
    /// Starts at 1, the lit look; only 0 and 1 are ever assigned.
    /// </summary>
    int state = 1;

    // Update is called once per frame
    void Update()
    {
        Ray ray = camera.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        if (Input.GetMouseButtonDown(0) && Physics.Raycast(ray, out hit))
        {
            if (hit.transform.gameObject == gameObject)
            {
                if (state == 1)
                {
                    state = 0;
                    Render.material = Material[1];
                    Light.SetActive(false);
                }
                else if (state == 0)
                {
                    state = 1;
                    Render.material = Material[0];
                    Light.SetActive(true);
                }
            }
        }
    }
}
