/*
 * Shows Grandma_obj only while the first seven Monster_Btn buttons are all interactable, which
 * Illustration sets from each monster's unlock flag. The check runs every frame, so the object
 * hides again if any button locks, and the array needs at least seven entries.
 */
using UnityEngine;
using UnityEngine.UI;

public class Illustration_GrandMa : MonoBehaviour
{
    public Button[] Monster_Btn;
    public GameObject Grandma_obj;

    void Update()
    {
        //如果所有monster按鈕都是可互動的  讓奶奶物件出現  否則不出現
        if (Monster_Btn[0].interactable && Monster_Btn[1].interactable && Monster_Btn[2].interactable && Monster_Btn[3].interactable && Monster_Btn[4].interactable && Monster_Btn[5].interactable && Monster_Btn[6].interactable)
        { Grandma_obj.SetActive(true); }
        else
        { Grandma_obj.SetActive(false); }
    }
}
