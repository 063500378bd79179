/*
 * Camera follow: parented to the rocket, kept upright, and offset against the rocket's vertical
 * speed.
 */
using UnityEngine;

public class RocketCam : MonoBehaviour
{
    private RocketObject rocketObject;
    private Vector3 pos;

    public void SetRocket(RocketObject _rocket)
    {
        transform.parent = _rocket.transform;
        rocketObject = _rocket;
    }

    private void FixedUpdate()
    {
        if(rocketObject != null)
        {
            transform.rotation = Quaternion.identity;
            pos.z = -20f;
            pos.x = 0;
            pos.y = -rocketObject.rigidBody.velocity.y * 0.2f;
            // Moving halfway to the target each physics step eases the motion: vertical speed 10
            // gives target y -2, reached as -1, -1.5, -1.75.
            transform.localPosition = Vector3.Lerp(transform.localPosition, pos, 0.5f);
        }
    }
}
