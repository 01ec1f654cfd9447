/*
 * Shared flight and blast logic for thrown grenades. Init aims the throw at a point 20 units ahead
 * of the camera, Update moves the grenade along an arc each frame while startMove is set, and
 * subclasses call Grenade_AOE_Damage when they hit something.
 */
using System.Collections.Generic;
using UnityEngine;

public class GrenadeBase : MonoBehaviour
{
    protected bool startMove;
    protected int propId;
    protected float damage;
    private float upSpeed = 2;
    private float forwardSpeed = 1000;
    private float accSpeed = 20;
    protected Vector3 direction;

    /// <summary>
    /// Zombies already damaged during the current throw. It is cleared in Init so a reused grenade
    /// starts fresh, and it limits repeated blasts to one hit per zombie.
    /// </summary>
    List<ZombieItem> zombieItemList = new List<ZombieItem>();

    public virtual void Init(int propId)
    {
        startMove = true;
        // These values replace the field initializers on every throw, so each throw follows the
        // same arc.
        upSpeed = 10;
        forwardSpeed = 20;
        accSpeed = 50;
        zombieItemList.Clear();

        Vector3 forwardPos = PlayerController.Instance.cameraTran.position + PlayerController.Instance.cameraTran.forward * 20;
        direction = (forwardPos - transform.position).normalized;
    }

    public virtual void Move(float deltaTime)
    {
        // The rise uses upSpeed before it is reduced, which gives a parabola: with upSpeed 10 and
        // accSpeed 50 the grenade climbs for 0.2 s and then falls. The spin is forwardSpeed*30
        // degrees per second, which is 600 at forwardSpeed 20.
        float up = upSpeed * deltaTime;
        float forward = forwardSpeed * deltaTime;
        upSpeed -= accSpeed * deltaTime;
        transform.localEulerAngles += new Vector3(0, 0, -forwardSpeed * 30 * deltaTime);
        transform.position += direction * forward + Vector3.up * up;
    }

    void Update()
    {
        if (startMove)
        {
            Move(Time.deltaTime);
        }
    }

    protected void Grenade_AOE_Damage(Vector3 point, float radius)
    {
        Collider[] enemyCols = Physics.OverlapSphere(point, radius, 32768);

        for (int i = 0; i < enemyCols.Length; i++)
        {
            ZombieItem zombieItem = enemyCols[i].GetComponent<ZombieCollider>().selfZombieItem;
            if (!zombieItemList.Contains(zombieItem))
            {
                zombieItemList.Add(zombieItem);
                zombieItem.BeAttack(damage, Vector3.zero, false, true);
            }
        }
    }
}
