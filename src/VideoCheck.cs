/*
 * While this object is active the BGM object stays hidden. After VideoTime seconds this object
 * deactivates itself and restores BGM. Skip appears after 5 seconds, or at once for the specially
 * named object once it has been seen before.
 */
using UnityEngine;

public class VideoCheck : MonoBehaviour
{
    public float VideoTime;
    private float check;
    public GameObject BGM;
    public GameObject Skip;

    private void OnEnable()
    {
        // Resetting the timer here makes each activation time the video from zero.
        check = 0;
        BGM.SetActive(false);
        
        // A PlayerPrefs flag records the first showing of this object. On later activations Skip
        // appears at once, and the 5-second rule in Update excludes this object.
        if(gameObject.name == "片尾")
        {
            if(PlayerPrefs.GetInt("片尾",0)==1)
            {
                Skip.SetActive(true);
            }
            else
                PlayerPrefs.SetInt("片尾",1);
        }
    }

    // Update is called once per frame
    void Update()
    {
        check += Time.deltaTime;
        if(check >= VideoTime)
        {
            gameObject.SetActive(false);
            BGM.SetActive(true);
        }
        if(check > 5f && Skip != null && gameObject.name!="片尾")
        {
            Skip.SetActive(true);
        }
    }
}
