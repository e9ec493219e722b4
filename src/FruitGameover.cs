/*
 * Ends the game once this fruit's bottom edge, taken as y minus half its x scale, has stayed above
 * y = 2 for three seconds; dropping back below resets the countdown.
 */
using UnityEngine;

public class FruitGameover : MonoBehaviour
{
    private float maxY = 2f;
    public GameoverManager manager;
    private float timer = 3f;
    private void Start()
    {
        manager = FindObjectOfType<GameoverManager>();
    }

    void Update()
    {
        if (transform.position.y - transform.localScale.x / 2 > maxY)
        {
            timer -= Time.deltaTime;
            if (timer < 0)
            {
                manager.EndGame();
            }
        }
        else
        {
            timer = 3;
        }
            
    }
}
