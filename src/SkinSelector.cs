/*
 * In the game scene, applies the saved skin by passing one sprite array to FruitDrop,
 * SpawnerManager and the UI, so a given index names the same fruit in all three.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkinSelector : MonoBehaviour
{
    int skin;
    public Skin[] skins;
    private FruitDrop fruitDrop;
    private SpawnerManager spawnerManager;
    private ChangeUISkin changeUISkin;

    void Start()
    {
        skin = PlayerPrefs.GetInt("skin");
        fruitDrop = FindObjectOfType<FruitDrop>();
        spawnerManager = FindObjectOfType<SpawnerManager>();
        changeUISkin = FindObjectOfType<ChangeUISkin>();
        Sprite[] skinUsed = skins[skin].sprites;
        fruitDrop.ChangeSkin(skinUsed);
        spawnerManager.ChangeSkin(skinUsed);
        changeUISkin.ChangeSkinImagesUI(skinUsed);
    }

}
