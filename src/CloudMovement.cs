/*
 * Moves the cloud left and right from the Horizontal input axis through its Rigidbody2D, keeping
 * the held fruit between two walls. Limits are checked on fruitHolder's x rather than the cloud's
 * x, using the holder-to-cloud gap measured at start. minX and maxX stay zero until
 * UpdateBoundaries runs, which FruitDrop does for each new held fruit.
 */
using UnityEngine;

public class CloudMovement : MonoBehaviour
{
    public Transform wallLeft;
    public Transform wallRight;
    public Transform fruitHolder;
    public float moveSpeed;
    private Vector2 movement = Vector2.zero;
    private float minX;
    private float maxX;
    public float safeDistance;
    private Rigidbody2D rb;
    private float offset;


    private void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        offset = fruitHolder.position.x - transform.position.x;
        
    }

    private void Update()
    {
        movement.x = Input.GetAxis("Horizontal");
        // Snaps the cloud back so the holder sits exactly on the limit; subtracting offset turns a
        // holder x into a cloud x.
        if (fruitHolder.position.x > maxX)
        {
            transform.position = new Vector2(maxX-offset, transform.position.y);
        }
        else if(fruitHolder.position.x < minX)
        {
            transform.position = new Vector2(minX - offset, transform.position.y);
        }
    }

    private void FixedUpdate()
    {
        // Once past a limit, only input pointing back inward still moves the cloud.
        if((fruitHolder.position.x < minX) && (movement.x < 0))
        {
            return;
        }
        if ((fruitHolder.position.x > maxX) && (movement.x > 0))
        {
            return;
        }
        rb.MovePosition(rb.position + movement * moveSpeed * Time.fixedDeltaTime);
    }

    public void UpdateBoundaries(Transform drop)
    {
        float dropSize = drop.localScale.x / 2;
        // Example: a left wall at x -3 with scale 1, a fruit of scale 0.5 and safeDistance 0.1
        // give minX = -3 + 0.25 + 0.5 + 0.1 = -2.15.
        minX = wallLeft.position.x + dropSize + (wallLeft.localScale.x / 2) + safeDistance;
        maxX = wallRight.position.x - dropSize - (wallRight.localScale.x / 2) - safeDistance;
    }

}
