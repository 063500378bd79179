/*
 * Planet made of three copies that slide sideways and rotate. The copy inside the view is the
 * anchor, and the other two are placed one viewport width to either side, so wrapping looks
 * seamless. A warning marker, spawned in Start, follows the anchor's x. It is shown while the
 * anchor is above the view and shrinks with distance. Crash applies damage through GameManager and
 * spawns explosion effects. Crash, PlanetDestroy, or a copy passing below -1.5 viewport y destroys
 * the planet together with its marker.
 */
using UnityEngine;

public class PlanetObject : MonoBehaviour
{
    [SerializeField]
    private GameObject[] planetObjects = new GameObject[3];

    [SerializeField]
    private GameObject bombEffect;

    [SerializeField]
    private GameObject warningPrefab;

    [SerializeField]
    private float damage = 20f;

    [SerializeField]
    private float rotateSpeed = 10f;

    [SerializeField]
    private float minSpeed = 0.1f;
    [SerializeField]
    private float maxSpeed = 1f;
    private float speed;

    private bool isDestroyCheck;


    private GameObject warningObject;

    private Vector3 startWarningScale;
    // Start is called before the first frame update
    void Start()
    {
        speed = Random.Range(minSpeed, maxSpeed);
        // This is the same coin flip as in Move, choosing the direction.
        speed = Random.Range(0, 2) == 0 ? speed : -speed;

        Vector3 pos = transform.position;
        // The marker takes the planet's x and z but the prefab's own y.
        pos.y = warningPrefab.transform.position.y;
        warningObject = Object.Instantiate(warningPrefab, pos, Quaternion.identity);
        warningAnim = warningObject.GetComponent<Animator>();

        startWarningScale = warningObject.transform.localScale;
    }

    private Animator warningAnim;
    // Update is called once per frame
    void Update()
    {
        for (int i = 0; i < planetObjects.Length; i++)
        {
            planetObjects[i].transform.Translate(speed * Time.deltaTime, 0f, 0f);
            planetObjects[i].transform.Rotate(0f, 0f, rotateSpeed * Time.deltaTime);
        }

        int index = 0;
        for (int i = 0; i < planetObjects.Length; i++)
        {
            Vector3 pos = Camera.main.WorldToViewportPoint(planetObjects[i].transform.position);

            // A copy past 2 or below -1 in viewport x moves three widths back. For example, 2.1
            // becomes -0.9.
            if (pos.x > 2f)
            {
                Vector3 newPos = Camera.main.WorldToViewportPoint(planetObjects[i].transform.position);
                newPos.x -= 3f;

                planetObjects[i].transform.position = Camera.main.ViewportToWorldPoint(newPos);
            }
            else if(pos.x < -1f)
            {
                Vector3 newPos = Camera.main.WorldToViewportPoint(planetObjects[i].transform.position);
                newPos.x += 3f;

                planetObjects[i].transform.position = Camera.main.ViewportToWorldPoint(newPos);
            }

            // Only copies between -0.5 and 1.5 viewport x stay active.
            planetObjects[i].gameObject.SetActive(-0.5f <= pos.x && pos.x <= 1.5f);


            // The anchor is the last copy inside the view, or copy 0 if no copy is inside.
            if(0f <= pos.x && pos.x <= 1f)
            {
                index = i;
            }

            // The flag stops repeated Destroy calls, because Destroy only takes effect at the end
            // of the frame.
            if(pos.y < -1.5f && !isDestroyCheck)
            {
                isDestroyCheck = true;

                Destroy(gameObject);
                Destroy(warningObject.gameObject);
            }
        }

        int leftIndex = 1;
        int rightIndex = 2;

        // Neighbours are cyclic: left is (index+1)%3 and right is (index+2)%3.
        if(index == 0)
        {
            leftIndex = 1;
            rightIndex = 2;
        }
        else if(index == 1)
        {
            leftIndex = 2;
            rightIndex = 0;
        }
        else if(index == 2)
        {
            leftIndex = 0;
            rightIndex = 1;
        }


        // This overrides the positions the first loop gave the two neighbours and copies the
        // anchor's height and rotation onto them.
        Vector3 leftPos = Camera.main.WorldToViewportPoint(planetObjects[index].transform.position);
        leftPos.x -= 1f;
        Vector3 rightPos = Camera.main.WorldToViewportPoint(planetObjects[index].transform.position);
        rightPos.x += 1f;

        Vector3 leftVector3 = Camera.main.ViewportToWorldPoint(leftPos);
        Vector3 rightVector3 = Camera.main.ViewportToWorldPoint(rightPos);

        leftVector3.y = planetObjects[index].transform.position.y;
        rightVector3.y = planetObjects[index].transform.position.y;

        planetObjects[leftIndex].transform.position = leftVector3;
        planetObjects[rightIndex].transform.position = rightVector3;

        planetObjects[leftIndex].transform.rotation = planetObjects[index].transform.rotation;
        planetObjects[rightIndex].transform.rotation = planetObjects[index].transform.rotation;

        Vector3 warningPos = Camera.main.WorldToViewportPoint(planetObjects[index].transform.position);


        warningObject.SetActive(warningPos.y >= 1f);

        // Using the planet's depth from the camera makes the viewport-to-world conversion land on
        // its plane at 0.72 of the view's height.
        Vector3 fromVector = Camera.main.ViewportToWorldPoint(new Vector3(0f, 0.72f, transform.position.z - Camera.main.transform.position.z));

        fromVector.x = planetObjects[index].transform.position.x;
        warningObject.transform.position = fromVector;
        // t is 1/y, so y=1 gives full scale and y=2 gives 0.75 of it. Scale falls toward half as
        // the anchor rises.
        warningObject.transform.localScale =  Vector3.Lerp(startWarningScale * 0.5f, startWarningScale, 1f/warningPos.y);

        // The trigger is set on every frame in which the anchor is at or below 1.5.
        if (warningPos.y <= 1.5f)
        {
            warningAnim.SetTrigger("show");
        }
    }

    public void Crash()
    {
        SoundManager.Instance.Play("EXPLOSION_Short_Smooth_Metallic_Kickback_Rumble_stereo");

        GameManager.Instance.CrashPlanet(damage);

        for (int i = 0; i < planetObjects.Length; i++)
        {
            // Each effect clone is destroyed after one second.
            Destroy(Instantiate(bombEffect, planetObjects[i].transform.position, Quaternion.identity), 1f);
        }

        Destroy(warningObject.gameObject);
        Destroy(gameObject);
    }

    /// <summary>
    /// Removes the planet and its marker without damage, sound or effects.
    /// </summary>
    public void PlanetDestroy()
    {
        Destroy(warningObject.gameObject);
        Destroy(gameObject);
    }
}
