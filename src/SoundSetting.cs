/*
 * Keeps the music and sound-effect sources and their icons matched to two static flags, checking
 * them every frame. BGMSet and VFXSet only flip the flags, and Update applies the change on the
 * next frame. Because the flags are static, their values are shared by all instances and kept
 * across scene loads while the app runs, but they are not saved.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundSetting : MonoBehaviour
{
    public static bool BGM_state =true;
    public static bool VFX_state = true;

    public AudioSource BGM;
    public AudioSource VFX;
    public Image[] Icon;
    public Sprite[] Icon_Sprite;

    // Update is called once per frame
    void Update()
    {
        if(BGM_state)
        {
            BGM.enabled = true;
            // The music icons Icon[0] and Icon[2] are swapped by activation. Icon[1] is a single
            // image whose sprite changes, so Icon needs at least 3 entries and Icon_Sprite at
            // least 4.
            Icon[0].gameObject.SetActive(true);
            Icon[2].gameObject.SetActive(false);
        }
        else
        {
            BGM.enabled = false;
            Icon[0].gameObject.SetActive(false);
            Icon[2].gameObject.SetActive(true);
        }
        
        if(VFX_state)
        {
            VFX.enabled = true;
            Icon[1].sprite = Icon_Sprite[2];
        }
        else
        {
            VFX.enabled = false;
            Icon[1].sprite = Icon_Sprite[3];
        }
    }

    public void BGMSet()
    {
        if(BGM_state)
            BGM_state = false;
        else
            BGM_state = true;
    }

    public void VFXSet()
    {
        if(VFX_state)
            VFX_state = false;
        else
            VFX_state = true;
    }
}
