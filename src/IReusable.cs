/*
 * Declares OnSpawn and OnUnspawn, which ReusbleObject leaves abstract on a MonoBehaviour.
 */
using UnityEngine;
public interface IReusable
{
    void OnSpawn();
    void OnUnspawn();
}
