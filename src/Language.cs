/*
 * Keeps the chosen language index in a static field that outlives scene loads; ChooseLanguage
 * stores it and then loads build index 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Language : MonoBehaviour
{
    public static int language = 0;

    public void ChooseLanguage(int a)
    {
        language = a;
        SceneManager.LoadScene(1);
    }
}
