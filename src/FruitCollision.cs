/*
 * Merges two touching fruits of the same type into the next type at their midpoint. Both fruits
 * run this handler for the same contact, so each destroys the other. SpawnerManager's per-frame
 * counter lets only two handlers in a frame go ahead. SpawnerManager spawns one merged fruit per
 * frame and UpdateScore counts one AddScore per frame, so a pair yields one new fruit and one
 * score.
 */
using UnityEngine;

public class FruitCollision : MonoBehaviour{
    public FruitType type;
    private SpawnerManager spawner;
    UpdateScore updateScore;
    private MergeImpact mergeImpact;
    private void Start()
    {
        spawner = FindObjectOfType<SpawnerManager>();
        updateScore = FindObjectOfType<UpdateScore>();
        mergeImpact = FindObjectOfType<MergeImpact>();
    }

    public enum FruitType
    {
        cherry,
        strawberry,
        blackberry,
        dekopon,
        persimmon,
        apple,
        pear,
        peach,
        pineapple,
        honeydew,
        watermelon
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Fruit"))
        {
            if (collision.gameObject.GetComponent<FruitCollision>().GetFruitType() == type && spawner.GetMergedThisFrame() < 2)
            {
                spawner.IncrementMerge();
                // Next fruit in enum order, e.g. apple (5) becomes pear (6).
                int mergedType = (int)type + 1;
                // Scores the type being merged: two cherries (0) add points[0] = 1.
                updateScore.AddScore((int)type);
                // A watermelon pair (mergedType 11) scores but spawns nothing, so both fruits simply
                // disappear.
                if (mergedType < 11)
                {                
                    // Midpoint of the two fruits, e.g. (0,0) and (1,2) give (0.5,1).
                    Vector2 point = Vector2.Lerp(collision.gameObject.transform.position, transform.position, .5f);
                    
                    spawner.SpawnFruit(mergedType,point, mergedType);
                    mergeImpact.Impact(point,mergedType,mergedType*20000);

                }
                
                Destroy(collision.gameObject);
            }
        }
    }

    public FruitType GetFruitType()
    {
        return type;
    }
}
