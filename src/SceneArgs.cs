/*
 * Wraps a single integer scene index in a class with no behavior.
 */
using UnityEngine;

public class SceneArgs
{
    public int SceneIndex;
}
