/*
 * Handles left clicks on a monster model by raycasting from the camera. Electricity tracks whether
 * it is powered. Clicking the object named 插頭 toggles it, which changes the Animator bool, the
 * screen texture and a sound; clicking the body changes the screen only while powered.
 */
using UnityEngine;

public class MonsterBet_interact : MonoBehaviour
{
    public Camera camera;
    public Animator Monster_Animator;
    public Material ScreenMaterial;
    public Texture[] Texture;
    public AudioSource SFX;
    public AudioSource IdleSFX;
    public AudioClip[] Audio;
    /// <summary>
    /// Starts powered. Unplugging also turns IdleSFX off, and the check at the end of Update turns
    /// it back on.
    /// </summary>
    bool Electricity = true;

    // Update is called once per frame
    void Update()
    {
        Ray ray = camera.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        if (Input.GetMouseButtonDown(0) && Physics.Raycast(ray, out hit))
        {
            if (hit.transform.gameObject.tag == "插座怪_body" && Electricity)
            {
                // Random.Range with ints excludes the maximum, so the screen gets one of
                // Texture[0] to Texture[3]; Texture[4] is used for the unplugged screen.
                ScreenMaterial.mainTexture = Texture[Random.Range(0, 4)];
            }

            if (hit.transform.gameObject.name == "插頭")
            {
                if (Electricity)
                {
                    Electricity = false;
                    Monster_Animator.SetBool("Electricity", false);
                    ScreenMaterial.mainTexture = Texture[4];
                    SFX.PlayOneShot(Audio[0]);
                    IdleSFX.enabled = false;
                }
                else if (!Electricity)
                {
                    Electricity = true;
                    Monster_Animator.SetBool("Electricity", true);
                    ScreenMaterial.mainTexture = Texture[0];
                    SFX.PlayOneShot(Audio[1]);
                }
            }
        }

        // Turns the idle sound back on once layer 0 is in its Idle state while powered; within
        // this script only unplugging turns it off.
        if (Monster_Animator.GetCurrentAnimatorStateInfo(0).IsName("Idle") && Electricity)
        {
            IdleSFX.enabled = true;
        }
    }
}
