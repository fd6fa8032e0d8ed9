using UnityEngine;

public class Projectile : MonoBehaviour
{
    public float speed = 10f;       // Adjust projectile speed
    public float lifetime = 3f;     // Time before projectile is destroyed

    /// <summary>
    /// Limits how long a missed shot lives; a hit destroys it sooner.
    /// </summary>
    void Start()
    {
        Destroy(gameObject, lifetime);
    }

    /// <summary>
    /// Direction is read from this projectile's own scale, which ThrowProjectile copies from the
    /// player at launch.
    /// </summary>
    void Update()
    {
        // Determine the direction based on the player's scale
        float direction = transform.localScale.x > 0 ? 1f : -1f;

        // Move the projectile along its own local right axis, scaled by the direction
        transform.Translate(Vector3.right * direction * speed * Time.deltaTime);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {

        // Only objects tagged "Square" count as enemies; other triggers are passed through.
        if (collision.CompareTag("Square")) // Check if it hit an enemy
        {
            Destroy(collision.gameObject); // Destroy the enemy
            Destroy(gameObject); // Destroy the projectile
        }
    }
}
