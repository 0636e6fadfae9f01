/*
 * Plain holder for one player row; StaticData sets id, name and price but leaves moveSpeed at 0.
 */
using UnityEngine;
public class PlayerInfo
{
    public int id;
    public string name;
    public float moveSpeed;
    public int price;
}
