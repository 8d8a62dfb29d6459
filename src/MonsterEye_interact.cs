/*
 * Raycasts each left click from the camera and plays an Animator state and a sound for the part
 * that was hit. Two separate checks run on the same hit. The first plays Ani01, Ani02 or Ani03 on
 * layer 0, but only while layer 0 is in Idle. The second plays an eye clip on its own layer
 * without that wait.
 */
using UnityEngine;

public class MonsterEye_interact : MonoBehaviour
{
    public Camera camera;
    public Animator Monster_Animator;
    public AudioSource SFX;
    public AudioClip[] Audio;

    // Update is called once per frame
    void Update()
    {
        Ray ray = camera.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        if (Input.GetMouseButtonDown(0) && Physics.Raycast(ray, out hit))
        {
            // Right and Left are matched by object name but Eye01 by tag. Right and Left share
            // Audio[0], and Eye01 uses Audio[1].
            if (hit.transform.gameObject.name == "Right")
            {
                if (Monster_Animator.GetCurrentAnimatorStateInfo(0).IsName("Idle"))
                {
                    Monster_Animator.Play("Ani01", 0, 0);
                    SFX.PlayOneShot(Audio[0]);
                }
            }
            else if (hit.transform.gameObject.name == "Left")
            {
                if (Monster_Animator.GetCurrentAnimatorStateInfo(0).IsName("Idle"))
                {
                    Monster_Animator.Play("Ani02", 0, 0);
                    SFX.PlayOneShot(Audio[0]);
                }
            }
            else if (hit.transform.gameObject.tag == "Eye01")
            {
                if (Monster_Animator.GetCurrentAnimatorStateInfo(0).IsName("Idle"))
                {
                    Monster_Animator.Play("Ani03", 0, 0);
                    SFX.PlayOneShot(Audio[1]);
                }
            }

            // This chain is independent of the one above, so a hit tagged Eye02 to Eye08 reaches
            // it whatever state layer 0 is in. Tag EyeN plays clip EyeN on layer N with Audio[N];
            // for example, Eye05 plays on layer 5 with Audio[5]. Audio therefore needs nine clips,
            // and the Animator needs layers up to 8.
            if (hit.transform.gameObject.tag == "Eye02")
            {
                // Normalized time 0 restarts the clip from its beginning, even if it is already
                // playing.
                Monster_Animator.Play("Eye02", 2, 0);
                SFX.PlayOneShot(Audio[2]);
            }
            else if (hit.transform.gameObject.tag == "Eye03")
            {
                Monster_Animator.Play("Eye03", 3, 0);
                SFX.PlayOneShot(Audio[3]);
            }
            else if (hit.transform.gameObject.tag == "Eye04")
            {
                Monster_Animator.Play("Eye04", 4, 0);
                SFX.PlayOneShot(Audio[4]);
            }
            else if (hit.transform.gameObject.tag == "Eye05")
            {
                Monster_Animator.Play("Eye05", 5, 0);
                SFX.PlayOneShot(Audio[5]);
            }
            else if (hit.transform.gameObject.tag == "Eye06")
            {
                Monster_Animator.Play("Eye06", 6, 0);
                SFX.PlayOneShot(Audio[6]);
            }
            else if (hit.transform.gameObject.tag == "Eye07")
            {
                Monster_Animator.Play("Eye07", 7, 0);
                SFX.PlayOneShot(Audio[7]);
            }
            else if (hit.transform.gameObject.tag == "Eye08")
            {
                Monster_Animator.Play("Eye08", 8, 0);
                SFX.PlayOneShot(Audio[8]);
            }
        }
    }
}
