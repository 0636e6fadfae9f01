/*
 * MonoBehaviour base that leaves both IReusable hooks abstract for each reusable component.
 */
using UnityEngine;

public abstract class ReusbleObject : MonoBehaviour, IReusable
{
    public abstract void OnSpawn();

    public abstract void OnUnspawn();
}
