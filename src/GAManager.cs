using UnityEngine;

public class GAManager: MonoBehaviour
{
    public static GAManager Instance { get; set; }

    public GoogleAnalyticsV3 analytics;

    private bool created;

    private void Awake()
    {
        // A second manager while one is alive goes; one left from a destroyed scene is null.
        if(GAManager.Instance == null)
        {
            created = true;
        }
        else
        {
            Destroy(this.gameObject);
            return;
        }

        GAManager.Instance = this;

    }
    void Start()
    {
        analytics.StartSession();
    }
}
