/*
 * Opens a fixed web page through the platform's URL handler.
 */
using UnityEngine;

public class OpenUrl : MonoBehaviour
{
    public void Url()
    {
        Application.OpenURL("https://fanpage.example/gallery-page/");
    }
}
