/*
 * On Start, sets this object's Text to the string 中文, 英文 or 日文 when Language.language is 0, 1 or
 * 2. Other values keep the scene's text, and a later change of language is not picked up.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocalizationText : MonoBehaviour
{
    private void Start()
    {
        //文本符合語言
        if (Language.language == 0)
        {
            GetComponent<Text>().text = 中文;
        }
        else if (Language.language == 1)
        {
            GetComponent<Text>().text = 英文;
        }
        else if (Language.language == 2)
        {
            GetComponent<Text>().text = 日文;
        }
    }

    public string 中文;
    public string 英文;
    public string 日文;
}
