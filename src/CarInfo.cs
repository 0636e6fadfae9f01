/*
 * Plain record of one vehicle's shop data and driving stats, held as public fields with no
 * behavior of its own.
 */
using UnityEngine;

public class CarInfo
{
    public int id;                      //ID
    public string name;               //名称
    public int price;                   //价格
    public string level;                //级别
    public int blood;               //血量
    public int fuel;                    //油门
    public float addSpeed;              //加速度
    public float subSpeed;              //刹车
    public float maxSpeed;              //最大速度
    public float minSpeed;              //最小速度
    public float friction;              //摩擦系数
    public float turnSpeed;             //转弯速度
    public float maxTurnSpeed;          //最大转弯速度
}
