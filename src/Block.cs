/*
 * Pooled block that sends itself back to the game's object pool one second after Init, by raising
 * its own GoDead event from a coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

class Block : Item
{
    private event System.Action<Block> GoDead;

    public void Init()
    {
        // The handler is attached before the coroutine starts, so GoDead has a listener when it is
        // raised.
        GoDead += ListenDead;

        StartCoroutine(IEDestroy());
    }

    IEnumerator IEDestroy()
    {
        yield return new WaitForSeconds(1);
        GoDead(this);
    }

    void Reset()
    {
        transform.position = Vector3.zero;
    }

    void ListenDead(Item obj)
    {
        Singleton<Game>.Instance.ObjectPool.Unspawn(gameObject);
    }

    public override void OnSpawn()
    {
        base.OnSpawn();
    }

    public override void OnUnspawn()
    {
        // Init attaches ListenDead again on each reuse, so unspawning drops the old one.
        GoDead = null;
        base.OnUnspawn();
    }
}
