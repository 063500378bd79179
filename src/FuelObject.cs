/*
 * Picks up fuel when a collider tagged Rocket enters its trigger: plays a sound, spawns an effect
 * that removes itself after 2 seconds, calls GameManager.Fuel, then removes itself.
 */
using UnityEngine;

public class FuelObject : MonoBehaviour
{
    [SerializeField]
    private GameObject effectPrefab;
    [SerializeField]
    private BoxCollider2D boxCollider;

    private void OnTriggerEnter2D(Collider2D _col)
    {
        if(_col.transform.CompareTag("Rocket"))
        {
            SoundManager.Instance.Play("upitem2_collect_item_22", 1.0f);
            GameObject o = Instantiate(effectPrefab, this.transform.position, Quaternion.identity);
            Destroy(o, 2.0f);
            GameManager.Instance.Fuel();

            // Turned off at once because Destroy only takes effect at frame end.
            this.boxCollider.enabled = false;
            Destroy(this.gameObject);
        }
    }
}
