using UnityEngine;

public class SpawnerManager : MonoBehaviour
{
    public GameObject[] fruitList;
    bool spawnedThisFrame;
    public float randomSpreadX;
    int mergedThisFrame;
    SoundPlayer soundPlayer; 

    private void Start()
    {
        soundPlayer= FindObjectOfType<SoundPlayer>();
    }
    /// <summary>
    /// type picks the prefab; mergedType is negative for drops and, for merges, sets the pitch.
    /// </summary>
    public void SpawnFruit(int type, Vector2 pos, int mergedType)
    {

        // Only one merged fruit is spawned per frame; further merges in the same frame are ignored,
        // while a drop always spawns.
        if (!spawnedThisFrame || mergedType < 0)
        {
            if (mergedType >= 0)// if its a merge (not a drop)
            {
                soundPlayer.PlayMergeSound(mergedType);
                spawnedThisFrame = true;
            }
            
            GameObject newFruit = Instantiate(fruitList[type], pos, Quaternion.identity);
            // Adds a random horizontal offset within ±randomSpreadX.
            newFruit.transform.position = new Vector2(newFruit.transform.position.x + Random.Range(-randomSpreadX,randomSpreadX), newFruit.transform.position.y);
        }
    }

    private void Update()
    {
        // Cleared in Update so the spawn and merge limits apply per rendered frame.
        if(spawnedThisFrame)
        {
            spawnedThisFrame = false;
        }
        if (mergedThisFrame > 0)
        {
            mergedThisFrame = 0;
        }
    }

    public void ChangeSkin(Sprite[] sprites)
    {
        for (int i = 0; i < fruitList.Length; i++)
        {
            fruitList[i].GetComponent<SpriteRenderer>().sprite = sprites[i];
        }
    }

    public void IncrementMerge()
    {
        mergedThisFrame++;
    }
    public int GetMergedThisFrame()
    {
        return mergedThisFrame;
    }
}
