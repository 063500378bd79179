/*
 * Moves the rocket: SetSpeed gives the climb speed, each tap or click flips its sideways
 * direction, and FixedUpdate writes both into the rigid body's velocity. Touching a collider under
 * a planet makes that planet crash.
 */
using UnityEngine;

public class RocketObject : MonoBehaviour
{
    public Rigidbody2D rigidBody;

    [SerializeField]
    private float sideSpeed = 2.0f;

    private float speed;
    private float direction = 1.0f;

    /// <summary>
    /// 上昇速度をセット（0で停止）
    /// </summary>
    public void SetSpeed(float _speed)
    {
        this.speed = _speed;
    }

    private void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            // Flips between 1 and -1, so the rocket drifts sideways at 2 units a second one way or
            // the other.
            this.direction = -this.direction;
            GUIManager.Instance.HideTouchToFlip();
        }
    }

    private void FixedUpdate()
    {
        // The rocket drifts sideways only while it climbs.
        this.rigidBody.velocity = this.speed > 0.0f ? new Vector2(this.direction * this.sideSpeed, this.speed) : new Vector2(0.0f, 0.0f);
    }

    private void OnTriggerEnter2D(Collider2D _col)
    {
        PlanetObject planet = _col.GetComponentInParent<PlanetObject>();
        if (planet != null)
        {
            planet.Crash();
        }
    }
}
