/*
 * Moves a 2D rigidbody from the horizontal and vertical input axes at a fixed speed, and sets
 * walkLeft/walkRight animator flags by horizontal direction.
 */
using UnityEngine;

public class MovementController : MonoBehaviour
{
    private Rigidbody2D rb;

    float speed = 3f;

    private void Start()
    {
        
        rb = GetComponent<Rigidbody2D>();
    }

    private void FixedUpdate()
    {
        float X = Input.GetAxis("Horizontal");
        float Y = Input.GetAxis("Vertical");
        Vector2 movement = new Vector2(X, Y);

        // At an X of exactly zero neither branch runs, so the last walking flag stays set.
        if (X < 0)
        {
            gameObject.GetComponent<Animator>().SetBool("walkRight", false);
            gameObject.GetComponent<Animator>().SetBool("walkLeft", true);
           
        }
        else if (X > 0)
        {
            gameObject.GetComponent<Animator>().SetBool("walkLeft", false);
            gameObject.GetComponent<Animator>().SetBool("walkRight", true);
        }

        
            // Normalizing gives full speed 3 in any direction, even for a partial axis value like
            // 0.2; zero input stays zero and stops the body.
            rb.velocity = (movement.normalized * speed);
        
    }
}
