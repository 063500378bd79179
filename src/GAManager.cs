using UnityEngine;

public class GAManager: MonoBehaviour
{
    public static GAManager Instance { get; set; }

    public GoogleAnalyticsV3 analytics;

    private bool created;

    private void Awake()
    {
        // created is a per-instance field, so it is false on every new component and this branch
        // always runs.
        if(!created)
        {
            created = true;
        }
        else
        {
            Destroy(this.gameObject);
        }

        // Instance always points at the most recently awakened manager.
        GAManager.Instance = this;

    }
    void Start()
    {
        analytics.StartSession();
    }
}
