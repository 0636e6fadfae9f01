/*
 * Holds an array of car meshes set in the Inspector, with no logic.
 */
using UnityEngine;

public class Car : MonoBehaviour
{
    public Mesh[] car_mesh;
}
