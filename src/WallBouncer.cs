/*
 * Keeps a ball's speed on wall hits by reflecting its last recorded velocity about the first
 * contact normal.
 */
using UnityEngine;

public class WallBouncer : MonoBehaviour
{
    Rigidbody rb;

    Vector3 finalVelocity, reflectedDirection;
    float speed;

    private void Awake()
    {
        rb = GetComponent<Rigidbody>();
    }

    private void FixedUpdate()
    {
        // The velocity is saved every physics step so the bounce can use the velocity from before
        // the contact.
        finalVelocity = rb.velocity;
    }

    private void OnCollisionEnter(Collision other)
    {
        if(other.gameObject.CompareTag("Wall"))
        {
            speed = finalVelocity.magnitude;

            reflectedDirection = Vector3.Reflect(finalVelocity.normalized, other.contacts[0].normal);

            rb.velocity = reflectedDirection * speed;
        }
    }
}
