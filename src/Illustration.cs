/*
 * Shows the collection button for one Monster asset and, when it is clicked, that monster's detail
 * panel. Every frame, Update reads an unlock flag from PlayerPrefs into monster.Get and sets the
 * button's sprite and interactability to match. Illustration_GrandMa reads that interactability.
 * PreviewMonster fills the panel with the monster's name and introduction in the language chosen
 * by Language.language.
 */
using UnityEngine;
using UnityEngine.UI;

public class Illustration : MonoBehaviour
{
    public Sprite[] monsterBtn;
    public Monster monster;
    public GameObject ShowUI;
    public GameObject monsterObj;
    public Text monsterName;
    public Text monsterAbout;
    public Sprite ShowBg;
    public Image ShowFlow;
    public GameObject[] BackBtn;

    /// <summary>
    /// The PlayerPrefs key is the asset's Unity object name, not the Name field. Only a stored 1
    /// unlocks; a missing key reads as 0, which gives monsterBtn[0] and a disabled button.
    /// </summary>
    void Update()
    {
        //如果有獲得某id的monster 則Get為true
        if (PlayerPrefs.GetInt(monster.name, 0) == 1) { monster.Get = true; } else { monster.Get = false; }
        //改變Button圖片
        if (monster.Get) { GetComponent<Image>().sprite = monsterBtn[1]; GetComponent<Button>().interactable = true; } else { GetComponent<Image>().sprite = monsterBtn[0]; GetComponent<Button>().interactable = false; }
    }

    public void PreviewMonster()
    {
        // BackBtn[0] is hidden and BackBtn[1] shown, so BackBtn needs at least two entries.
        BackBtn[0].SetActive(false);
        BackBtn[1].SetActive(true);
        ShowUI.SetActive(true);
        monsterObj.SetActive(true);

        // Index 0 picks Name and Introduce, 1 picks the _英 fields and 2 picks the _日 fields; any
        // other value leaves both texts unchanged.
        if (Language.language == 0)
        {
            monsterName.text = monster.Name;
            monsterAbout.text = monster.Introduce;
        }
        else if (Language.language == 1)
        {
            monsterName.text = monster.Name_英;
            monsterAbout.text = monster.Introduce_英;
        }
        else if (Language.language == 2)
        {
            monsterName.text = monster.Name_日;
            monsterAbout.text = monster.Introduce_日;
        }

        ShowFlow.sprite = ShowBg;
    }
}
