/*
 * Component that stores itself in a static instance field on Awake.
 */
using UnityEngine;

public class LoadManager : Singleton<LoadManager>
{
    public static LoadManager instance;

    private void Awake()
    {
        instance = this;
    }
}
