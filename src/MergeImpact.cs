/*
 * Finds every collider within radius of pos and logs the name of each one tagged Fruit;
 * FruitCollision passes the merged type as the radius.
 */
using UnityEngine;

public class MergeImpact : MonoBehaviour
{
    public void Impact(Vector3 pos, float radius, float magnitude)
    {
        Collider2D[] cols = Physics2D.OverlapCircleAll(pos, radius);
        foreach (Collider2D c in cols)
        {
            if (c.gameObject.CompareTag("Fruit"))
            {
                Debug.Log(c.gameObject.name);
                Vector3 dir = (c.gameObject.GetComponent<Rigidbody2D>().transform.position - pos);
                dir = dir.normalized;
            }
        }
    }
}
