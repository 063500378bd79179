/*
 * Slides its object sideways at a random speed and direction, wrapping its x position from one
 * edge of the -4.5 to 4.5 range to the other.
 */
using UnityEngine;

public class Move : MonoBehaviour
{
    [SerializeField]
    private float minSpeed = 0.1f;
    [SerializeField]
    private float maxSpeed = 1f;
    private float speed;

    // Start is called before the first frame update
    void Start()
    {
        speed = Random.Range(minSpeed, maxSpeed);
        // Random.Range with int arguments excludes the maximum, so this returns 0 or 1 and
        // reverses the direction about half the time.
        speed = Random.Range(0, 2) == 0 ? speed : -speed;


    }

    // Update is called once per frame
    void Update()
    {
        transform.Translate(speed * Time.deltaTime, 0f, 0f);

        if (transform.position.x > 4.5f)
        {
            transform.position = new Vector3(-4.5f, transform.position.y, transform.position.z);
        }

        if (transform.position.x < -4.5f)
        {
            transform.position = new Vector3(4.5f, transform.position.y, transform.position.z);
        }

    }
}
