/*
 * Pooled item base. Unspawning removes every handler from its Dead event.
 */
using UnityEngine;

public class Item : ReusbleObject, IReusable
{
    public event System.Action<Item> Dead;

    public override void OnSpawn()
    {
    }

    public override void OnUnspawn()
    {
        while (Dead != null) Dead -= Dead;
    }
}
