/*
 * Flies along its local up direction at Speed by setting the Rigidbody2D velocity every physics
 * step. It destroys itself 5 seconds after Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShootingStar : MonoBehaviour
{
    private const float destroyDelay = 5f;
    public float Speed;
    public Rigidbody2D RigidBody;
    private void Start()
    {
        StartCoroutine(DelayedDestroy());
    }

    private IEnumerator DelayedDestroy()
    {
        yield return new WaitForSeconds(destroyDelay);
        Destroy(gameObject);
    }

    private void FixedUpdate()
    {
        // Velocity is overwritten every step, so collisions or forces cannot change its course for
        // long.
        RigidBody.velocity = transform.up * Speed;
    }

    public void Initialize(float zRotation)
    {
    }
}
