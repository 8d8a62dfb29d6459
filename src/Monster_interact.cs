/*
 * Plays a random reaction when this object is clicked while Animator layer 0 is in Idle. It
 * chooses between two or three clips depending on how many sounds Audio holds, and it keeps
 * IdleSFX on only during Idle.
 */
using UnityEngine;

public class Monster_interact : MonoBehaviour
{
    public Camera camera;
    public Animator Monster_Animator;
    public AudioSource SFX;
    public AudioSource IdleSFX;
    public AudioClip[] Audio;

    // Update is called once per frame
    void Update()
    {
        Ray ray = camera.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        if (Input.GetMouseButtonDown(0) && Physics.Raycast(ray, out hit))
        {
            if (hit.transform.gameObject == gameObject)
            {
                // With two or fewer clips, Random.Range(0, 10) gives 0 to 9. Values 6 to 9 play
                // Ani01 with Audio[0] (4 in 10), and 0 to 5 play Ani02 with Audio[1] (6 in 10).
                // Audio must hold exactly two clips here, since Audio[1] is read.
                if (Monster_Animator.GetCurrentAnimatorStateInfo(0).IsName("Idle") && Audio.Length <= 2)
                {
                    int rnd = Random.Range(0, 10);
                    if (rnd > 5)
                    {
                        Monster_Animator.Play("Ani01", 0, 0);
                        SFX.PlayOneShot(Audio[0]);
                    }
                    else
                    {
                        Monster_Animator.Play("Ani02", 0, 0);
                        SFX.PlayOneShot(Audio[1]);
                    }
                }
            }

            // The two Audio.Length conditions exclude each other, so at most one of these blocks
            // plays per click.
            if (hit.transform.gameObject == gameObject)
            {
                if (Monster_Animator.GetCurrentAnimatorStateInfo(0).IsName("Idle") && Audio.Length > 2)
                {
                    // Random.Range(0, 15) gives 0 to 14, split evenly: 0 to 4 play Ani01 with
                    // Audio[0], 5 to 9 play Ani02 with Audio[1], and 10 to 14 play Open with
                    // Audio[2], one chance in three each.
                    int rnd = Random.Range(0, 15);
                    if (rnd < 5)
                    {
                        Monster_Animator.Play("Ani01", 0, 0);
                        SFX.PlayOneShot(Audio[0]);
                    }
                    else if (rnd >= 5 && rnd < 10)
                    {
                        Monster_Animator.Play("Ani02", 0, 0);
                        SFX.PlayOneShot(Audio[1]);
                    }
                    else
                    {
                        Monster_Animator.Play("Open", 0, 0);
                        SFX.PlayOneShot(Audio[2]);
                    }
                }
            }
        }

        // Runs every frame, so the idle sound is on exactly while layer 0 reports Idle.
        if (Monster_Animator.GetCurrentAnimatorStateInfo(0).IsName("Idle"))
        {
            IdleSFX.enabled = true;
        }
        else
        {
            IdleSFX.enabled = false;
        }
    }
}
