/*
 * Component whose Start and Update methods are empty.
 */
using UnityEngine;

public class PlanetManager : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
