/*
 * Keeps the objects that are given back to it. Unspawn tells an object's reusable components and
 * deactivates it; UnspawnAll does that for every held object that is still active.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectPool : Singleton<ObjectPool>
{
    private List<GameObject> m_objects = new List<GameObject>();

    public void Unspawn(GameObject go)
    {
        foreach (IReusable reusable in go.GetComponents<IReusable>())
        {
            reusable.OnUnspawn();
        }
        go.SetActive(false);
        if (!m_objects.Contains(go))
        {
            m_objects.Add(go);
        }
    }

    public void UnspawnAll()
    {
        foreach (GameObject go in m_objects.ToArray())
        {
            if (go != null && go.activeSelf)
            {
                Unspawn(go);
            }
        }
    }
}
