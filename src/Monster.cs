/*
 * Asset holding one monster's ID and its names and introductions in three languages; Illustration
 * overwrites Get every frame from PlayerPrefs.
 */
using UnityEngine;

[CreateAssetMenu]
public class Monster : ScriptableObject
{
    public int ID;
    public string Name;
    public string Name_英;
    public string Name_日;
    [TextArea(5, 20)]
    public string Introduce;
    [TextArea(5, 20)]
    public string Introduce_英;
    [TextArea(5, 20)]
    public string Introduce_日;
    public bool Get;
}
