/*
 * Marks zombies as slowed while their colliders are inside this trigger, and clears the mark when
 * they leave. BambooZombieItem.Run reads the flag to quarter its speed.
 */
using UnityEngine;

public class DecelerationParticle : MonoBehaviour
{

    private void OnTriggerEnter(Collider other)
    {
        // Inactive objects and walls are ignored; every other collider is expected to carry a
        // ZombieCollider.
        if (!other.gameObject.activeInHierarchy || other.gameObject.CompareTag("Wall"))
        {
            return;
        }
        ZombieItem zoomBieItem = other.gameObject.GetComponent<ZombieCollider>().selfZombieItem;
        zoomBieItem.BDeceleration = true;
    }

    private void OnTriggerExit(Collider other)
    {
        if (!other.gameObject.activeInHierarchy || other.gameObject.CompareTag("Wall"))
        {
            return;
        }
        ZombieItem zoomBieItem = other.gameObject.GetComponent<ZombieCollider>().selfZombieItem;
        zoomBieItem.BDeceleration = false;
    }
}
