/*
 * Moves an enemy each frame toward the object tagged Player, found once in Start, and mirrors it
 * horizontally so it faces that target.
 */
using UnityEngine;

public class EnemyMovement : MonoBehaviour
{
    private Transform target;
    public float speed;

    void Start()
    {
        target = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>();
    }

    void Update()
    {
        if (target)
        {
            // MoveTowards never overshoots the target, and assigning its Vector2 result back sets
            // z to 0.
            transform.position = Vector2.MoveTowards(transform.position, target.position, speed * Time.deltaTime);
            FlipTowardsPlayer();
        }
    }

    private void FlipTowardsPlayer()
    {
        Vector3 currentScale = transform.localScale;

        // An equal x leaves the scale as it is.
        if (target.position.x > transform.position.x)
        {
            currentScale.x = Mathf.Abs(currentScale.x); // Ensure positive scale (face right)
        }
        else if (target.position.x < transform.position.x)
        {
            currentScale.x = -Mathf.Abs(currentScale.x); // Flip to face left
        }
        transform.localScale = currentScale;
    }
}
