/*
 * Drives the menu: it shows which skin is selected and opens and closes the skin picker. On Play
 * it saves the chosen skin index under "skin" and loads the Game scene, where SkinSelector reads
 * it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;

public class MenuButtons : MonoBehaviour
{
    public GameObject skinSelector;

    public TMP_Text selectedSkinText;
    Skin[] skins;
    int activeSkin;
    // Start is called before the first frame update
    void Start()
    {
        activeSkin = PlayerPrefs.GetInt("skin");
        skins = GetComponent<SkinPreviewMenu>().skins;
        ChangeTextSkin();
    }

    public void PlayButton()
    {
        PlayerPrefs.SetInt("skin", activeSkin);
        SceneManager.LoadScene("Game");
    }
    public void OpenSkinsButton()
    {
        skinSelector.SetActive(true);
    }
    public void CloseSkinsButton()
    {
        skinSelector.SetActive(false);
    }
    public void ChangeActiveSkin(int newSkin)
    {
        activeSkin = newSkin;
        ChangeTextSkin();
    }

    public void QuitButton()
    {
        Application.Quit();
    }

    private void ChangeTextSkin()
    {
        // Uses the asset's object name rather than skinName; activeSkin must be a valid index into
        // skins.
        string skinName = skins[activeSkin].name;
        selectedSkinText.text = skinName + " selected";
    }

}
