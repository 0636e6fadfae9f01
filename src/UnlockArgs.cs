/*
 * Carries unlock data for an ID: random and unlocked flags, a fill amount and text.
 */
using UnityEngine;

public class UnlockArgs {
    public bool isRandom;
    public int id;
    public bool isUnlock;
    public float fill;
    public string text;
}
