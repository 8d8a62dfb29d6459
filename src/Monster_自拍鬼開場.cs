using UnityEngine;

public class Monster_自拍鬼開場 : MonoBehaviour
{
    public GameObject WhiteBG;
    public SkinnedMeshRenderer Render;
    public Material Material;
    public GameObject Light;
    float time;
    public GameObject 本尊;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Scaled time since this object started. From 2.3 s the material and light switch. Past
        // 2.5 s WhiteBG and 本尊 appear and this object destroys itself, so the sequence runs once.
        time += Time.deltaTime;

        if (time > 2.3f)
        {
            Render.material = Material;
            Light.SetActive(true);
        }

        if (time > 2.5f)
        {
            WhiteBG.SetActive(true);
            本尊.SetActive(true);
            Destroy(gameObject);
        }
    }
}
