/*
 * Puts each skin sprite onto the UI image at the same index, so skinImages must be at least as
 * long as sprites.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangeUISkin : MonoBehaviour
{
    public Image[] skinImages;

    public void ChangeSkinImagesUI(Sprite[] sprites)
    {
        for (int i = 0; i < sprites.Length; i++)
        {
            skinImages[i].sprite = sprites[i];
        }
    }

}
