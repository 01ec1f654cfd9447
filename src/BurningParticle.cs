/*
 * Trigger volume that repeatedly damages zombies standing inside it, using the damage passed to
 * Init.
 */
using UnityEngine;
using System.Collections.Generic;

public class BurningParticle : MonoBehaviour 
{
    private float damage;

    private float countTime = 0f;

    private List<ZombieItem> zombieItemList = new List<ZombieItem>();

    public void Init(float _damage)
    {
        damage = _damage;
        zombieItemList.Clear();
        countTime = 0f;
    }
    void OnTriggerStay(Collider other)
    {
        if (!other.gameObject.activeInHierarchy) return;
        if (other.gameObject.CompareTag("Wall"))
        {
            return;
        }
        ZombieItem zombieItem = other.gameObject.GetComponent<ZombieCollider>().selfZombieItem;
        if (!zombieItemList.Contains(zombieItem))
        {
            // The timer starts at 0 and is reset only after a hit, so the first hit lands once it
            // drops below zero. One timer is shared by every collider inside, and each stay call
            // subtracts deltaTime from it.
            if (countTime < 0f)
            {
                zombieItem.BeAttack(damage, zombieItem.transform.position, false, false);
                countTime = 0.5f;
            }
            countTime -= Time.deltaTime;
        }
    }

}
