/*
 * On a left click, raycasts from the camera and, while Animator layer 0 is in Idle, plays Ani01
 * with Audio[0] for a hit tagged 垂頭鬼_Foot or Ani02 with Audio[1] for a hit tagged 垂頭鬼_Head.
 */
using UnityEngine;

public class MonsterHead_interact : MonoBehaviour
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
            // A hit object has one tag, so at most one of these two checks plays per click,
            // restarting its clip at time 0.
            if (hit.transform.gameObject.tag == "垂頭鬼_Foot" && Monster_Animator.GetCurrentAnimatorStateInfo(0).IsName("Idle"))
            {
                Monster_Animator.Play("Ani01", 0, 0);
                SFX.PlayOneShot(Audio[0]);
            }
            if (hit.transform.gameObject.tag == "垂頭鬼_Head" && Monster_Animator.GetCurrentAnimatorStateInfo(0).IsName("Idle"))
            {
                Monster_Animator.Play("Ani02", 0, 0);
                SFX.PlayOneShot(Audio[1]);
            }
        }
    }
}
