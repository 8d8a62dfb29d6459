/*
 * On Start, sets this object's Image sprite to 中文, 英文 or 日文 when Language.language is 0, 1 or 2.
 * Other values keep the scene's sprite, and a later change of language is not picked up.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocalizationImage : MonoBehaviour
{
    private void Start()
    {
        //選擇語言圖檔
        if (Language.language == 0)
        {
            GetComponent<Image>().sprite = 中文;
        }
        else if (Language.language == 1)
        {
            GetComponent<Image>().sprite = 英文;
        }
        else if (Language.language == 2)
        {
            GetComponent<Image>().sprite = 日文;
        }
    }

    public Sprite 中文;
    public Sprite 英文;
    public Sprite 日文;
}
