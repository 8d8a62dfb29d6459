/*
 * Turns left clicks on three tagged parts of a model into Animator states and sounds, each allowed
 * only while layer 0 is in Idle. It also keeps IdleSFX on only during that Idle state.
 */
using UnityEngine;

public class MonsterMice_interact : MonoBehaviour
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
            // 小老鼠_頭 plays Open with Audio[2], 小老鼠_手 plays Ani01 with Audio[0], and 小老鼠_下 plays
            // Ani02 with Audio[1], so Audio needs three clips.
            if (hit.transform.gameObject.tag == "小老鼠_頭" && Monster_Animator.GetCurrentAnimatorStateInfo(0).IsName("Idle"))
            {
                Monster_Animator.Play("Open", 0, 0);
                SFX.PlayOneShot(Audio[2]);
            }
            else if (hit.transform.gameObject.tag == "小老鼠_手" && Monster_Animator.GetCurrentAnimatorStateInfo(0).IsName("Idle"))
            {
                Monster_Animator.Play("Ani01", 0, 0);
                SFX.PlayOneShot(Audio[0]);
            }
            else if (hit.transform.gameObject.tag == "小老鼠_下" && Monster_Animator.GetCurrentAnimatorStateInfo(0).IsName("Idle"))
            {
                Monster_Animator.Play("Ani02", 0, 0);
                SFX.PlayOneShot(Audio[1]);
            }
        }

        // Runs every frame, click or not, so IdleSFX follows layer 0: it is on in Idle and off in
        // any other state.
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
