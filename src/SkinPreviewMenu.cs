/*
 * Builds one button per skin under grid, titled with the asset name and showing sprite 10, the
 * watermelon slot in FruitType order. Clicking a button makes MenuButtons select that skin.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using TMPro;
public class SkinPreviewMenu : MonoBehaviour
{
    public Skin[] skins;
    public GameObject prefab;
    public Transform grid;
    MenuButtons menuButtons;
    UnityAction[] unityAction;
    
    void Start()
    {
        menuButtons = GetComponent<MenuButtons>();
        for (int i = 0; i < skins.Length; i++)
        {
            Skin s = skins[i];
            GameObject skinPreview = Instantiate(prefab, grid);
            TMP_Text title = skinPreview.GetComponentInChildren<TMP_Text>();
            Image img = skinPreview.GetComponentInChildren<Image>();
            Debug.Log(skinPreview.GetComponent<Button>());
            Button bt = skinPreview.GetComponent<Button>();
            title.text = s.name;
            img.sprite = s.sprites[10];
            
            // Copies i on each pass so each listener keeps its own index instead of the loop's
            // final value.
            int skinIndex = i;
            bt.onClick.AddListener(()=> menuButtons.ChangeActiveSkin(skinIndex));
        }
    }
}
