/*
 * On first collision, spawns explosionPrefab at the first contact point with its up axis along the
 * contact normal, then destroys itself.
 */
using UnityEngine;

public class bombcollision : MonoBehaviour {
    public Transform explosionPrefab;

    void OnCollisionEnter (Collision  collision){
     ContactPoint contact = collision.contacts[0]; //取得第一个和物体碰撞的点
     Quaternion rotation  = Quaternion.FromToRotation(Vector3.up, contact.normal);//获取此碰撞点的按法线方向的四元数
     Vector3 position = contact.point;//获取此碰撞点的坐标
     
    Instantiate(explosionPrefab,position,rotation);//生成一个粒子
    Destroy(gameObject); //摧毁物体自己
}
}
