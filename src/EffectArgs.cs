/*
 * Plain data holder pairing a name string with a world position.
 */
using UnityEngine;

public class EffectArgs
{
	public string name;
	public Vector3 pos;

}
