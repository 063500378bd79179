/*
 * Exposes its two link strings through a static Instance set in Awake.
 */
using UnityEngine;

public class Startup : MonoBehaviour
{
    public static Startup Instance;

    public string facebookLink;
    public string youtubeLink;

    private void Awake()
    {
        Instance = this;
    }
}
