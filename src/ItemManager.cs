/*
 * MonoBehaviour whose Start and Update hooks are both empty, so it does no work.
 */
using UnityEngine;

public class ItemManager : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {

    }
}
