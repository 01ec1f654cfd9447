/*
 * A grenade that explodes where it hits, then sets off four more blasts scattered around the
 * impact before it goes back to the pool. GrenadeBase remembers each zombie already damaged during
 * the throw, so a zombie caught in several blasts takes damage only once.
 */
using System.Collections;
using UnityEngine;

public class ClusterGrenade : GrenadeBase
{
    /// <summary>
    /// Four right-angle directions in radians. Each secondary blast picks one, so the blasts fall
    /// along the axes around the impact.
    /// </summary>
    float[] angle = new float[] { 0, Mathf.PI / 2, Mathf.PI, Mathf.PI * 3 / 2 };

    public ClusterGrenade()
    {
    }

    public override void Init(int propId)
    {
        base.Init(propId);

        int[] partsLevelArr = PlayerData.Instance.GetGunPartsLevel(GameData.Instance.CurWeaponId);
        damage = GunPartsAddtionData.Instance.GetGunCurFire(GameData.Instance.CurWeaponId, partsLevelArr) * EqiupmentPropData.Instance.GetEffectValue(propId);

        // Turns back on the collider and mesh that OnCollisionEnter hides, because pooled
        // instances are reused.
        transform.GetComponent<SphereCollider>().enabled = true;
        transform.GetComponentInChildren<MeshRenderer>().enabled = true;
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (!gameObject.activeSelf)
        {
            return;
        }
        startMove = false;
        transform.GetComponent<SphereCollider>().enabled = false;
        transform.GetComponentInChildren<MeshRenderer>().enabled = false;

        if (collision.contacts[0].point.y > 0)
        {
            ParticleManager.Instance.ShowWorldParticle("FX_shoulei_kongzhong01", collision.contacts[0].point, Vector3.zero, 2);
        }
        else
        {
            ParticleManager.Instance.ShowWorldParticle("FX_shoulei_jisu01", collision.contacts[0].point, Vector3.zero, 2);
        }
        Grenade_AOE_Damage(collision.contacts[0].point, 1);
        // Secondary blasts share the impact's x and z but sit at a fixed height.
        Vector3 startPos = new Vector3(collision.contacts[0].point.x, -2.13f, collision.contacts[0].point.z);
        StartCoroutine(IEAOE_Damage(startPos));
    }

    IEnumerator IEAOE_Damage(Vector3 startPos)
    {
        // Each pass picks a distance from 1 to 3 and one axis direction, then waits 0.1 to 0.2 s;
        // a distance of 2 at PI gives an offset of about (-2, 0, 0). Recycling waits until after
        // the fourth blast.
        for (int i = 0; i < 4; i++)
        {
            float randomR = Random.Range(1f, 3f);
            float randomAngle = angle[Random.Range(0, 4)];
            Vector3 tempPos = new Vector3(startPos.x + randomR * Mathf.Cos(randomAngle), startPos.y, startPos.z + randomR * Mathf.Sin(randomAngle));
            ParticleManager.Instance.ShowWorldParticle("FX_shoulei_jisu01", tempPos, Vector3.zero, 2);
            Grenade_AOE_Damage(tempPos, 1);
            yield return new WaitForSeconds(Random.Range(0.1f, 0.2f));
        }

        GrenadeManager.Instance.Recycle(transform);
    }
}
