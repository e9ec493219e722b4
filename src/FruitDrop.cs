/*
 * Runs the drop cycle. It holds a current and a next fruit drawn from the first five prefabs and
 * shows them as preview instances. On Jump it hands the current fruit to SpawnerManager as a drop,
 * shifts next into current and draws a new next. Each swap rebuilds the previews and refits the
 * cloud's limits to the held fruit's size.
 */
using UnityEngine;

public class FruitDrop : MonoBehaviour
{
    public GameObject[] fruitList;
    public Transform dropFruitTransf;
    public Transform nextFruitTransf;
    public float dropCooldown;
    private float dropTimerCooldown;
    private SpawnerManager spawnerManager;
    private CloudMovement movement;
    private GameObject drop;
    private GameObject next;
    private int currentFruit;
    private int nextFruit;

    private void Start()
    {
        // Integer Random.Range excludes its upper bound, giving indices 0 to 4.
        currentFruit = Random.Range(0, 5);
        nextFruit = Random.Range(0, 5);
        spawnerManager = FindObjectOfType<SpawnerManager>();
        movement = gameObject.GetComponent<CloudMovement>();
        UpdateFruits();
    }

    private void Update()
    {
        if (Input.GetButtonDown("Jump"))
        {
            // The timer starts at zero, so the first press drops at once; later presses are
            // ignored until dropCooldown has run down.
            if (dropTimerCooldown <= 0)
            {
                DropFruit();
                dropTimerCooldown = dropCooldown;
            }
        }

        if(dropTimerCooldown > 0f)
        {
            dropTimerCooldown -= Time.deltaTime;
        }
    }

    private void UpdateFruits()
    {
        if (drop != null)
        {
            Destroy(drop);
        }
        if (next != null)
        {
            Destroy(next);
        }
        drop = Instantiate(fruitList[currentFruit], dropFruitTransf);
        next = Instantiate(fruitList[nextFruit], nextFruitTransf);
        movement.UpdateBoundaries(drop.transform);
    }

    private void DropFruit()
    {
        // -1 marks a drop, which SpawnerManager spawns even in a frame that already had a merge.
        spawnerManager.SpawnFruit(currentFruit, dropFruitTransf.position, -1);
        currentFruit = nextFruit;
        nextFruit = Random.Range(0, 5);
        UpdateFruits();
    }

    public void ChangeSkin(Sprite[] sprites)
    {
        for(int i = 0; i < fruitList.Length; i++)
        {
            fruitList[i].GetComponent<SpriteRenderer>().sprite = sprites[i];
        }
    }
}
