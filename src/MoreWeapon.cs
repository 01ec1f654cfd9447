/*
 * A spread-firing variant of OnceWeapon. Each shot casts nine rays in a ring around the aim
 * direction and splits the per-shot damage among them, while ammo, cooldown, reload and effects
 * work as in the base class. Each volley uses one bullet and one muzzle effect, however many rays
 * hit.
 */
using UnityEngine;

public class MoreWeapon : OnceWeapon
{
    public MoreWeapon()
    {

    }

    /// <summary>
    /// The pellet index sets the ring angle in 40-degree steps, so indices 0 to 8 cover 0 to 320
    /// degrees evenly. Only the radius is random, from 0 to maxR, and it is drawn again for each
    /// pellet. Index 2 gives 80 degrees, so right = r*sin80 and up = r*cos80.
    /// </summary>
    Vector3 GetBulletDirection(int index)
    {
        r = Random.Range(0, maxR);
        angle = index * 40;
        float radians = Mathf.PI * (angle / 180);
        float right = r * Mathf.Sin(radians);
        float up = r * Mathf.Cos(radians);

        return cameraTran.forward + right * cameraTran.right + up * cameraTran.up;
    }

    public override float GetDamage(Vector3 hitPoint, float damage, bool isHeadShot)
    {
        float percent = 0;
        if (isHeadShot)
        {
            percent += headshotDamageRate;
            percent += PlayerController.Instance.UseAmuletShotHeadPropertyAddDamage();
        }

        if (GameData.Instance.isMagicBullet)
        {
            percent += GameData.Instance.magicBulletDamagePercent;
        }
        percent += PlayerController.Instance.UseAmuletHpPropertyAddDamage();
        damage += originDamage * percent;

        float dis = Vector3.Distance(hitPoint, cameraTran.position);
        // Dividing by nine after the bonuses makes a full volley worth about one OnceWeapon shot.
        // With no bonus, 90 gives 10 per pellet, or 5 at or beyond fireDistance.
        damage /= 9;

        if (dis < fireDistance)
        {
            return damage;
        }
        else
        {
            return damage / 2f;
        }
    }

    public override void Fire()
    {
        if (isReloading)
        {
            return;
        }

        if (BulletCount <= 0)
        {
            Reload();
            return;
        }

        if (coolTimeCount > 0)
        {
            return;
        }

        // Each pellet that hits a zombie adds to PerfectCount or AttackCount, so one volley can
        // count up to nine hits.
        for (int i = 0; i < 9; i++)
        {
            if (Physics.Raycast(cameraTran.position, GetBulletDirection(i), out hit, 100, layerMask))
            {
                switch (hit.transform.tag)
                {
                    case "Zombie":
                        zombieCollider = hit.transform.GetComponent<ZombieCollider>();
                        if (zombieCollider.colliderType == ZombieCollider.ColliderType.Head)
                        {
                            GameData.Instance.PerfectCount += 1;
                            zombieCollider.ShotHead(GetDamage(hit.point, damage, true));
                        }
                        else if (zombieCollider.colliderType == ZombieCollider.ColliderType.Body)
                        {
                            GameData.Instance.AttackCount += 1;
                            zombieCollider.ShotBody(GetDamage(hit.point, damage, false));
                        }
                        ParticleManager.Instance.ShowWorldParticle("FX_shouji01", hit.point, Vector3.zero, 2);
                        break;
                    case "Boss":
                        GameData.Instance.AttackCount += 1;
                        BossItem bossItem = hit.transform.GetComponent<BossItem>();
                        // Boss and Ball hits receive the damage field for each pellet, not the
                        // GetDamage result.
                        bossItem.BeAttack(damage);
                        break;
                    case "Ball":
                        GameData.Instance.AttackCount += 1;
                        PoisonBall poisonBall = hit.transform.GetComponent<PoisonBall>();
                        poisonBall.BeAttack(damage);
                        break;
                    case "Wall":
                        ParticleManager.Instance.ShowWorldParticle("FX_shouqiang_zidan01", hit.point, cameraTran.eulerAngles, 2);
                        ParticleManager.Instance.ShowDanKong("dankong", hit.point, 2, 0, hit.normal, null, false);
                        break;
                }
            }
        }

        ParticleManager.Instance.ShowLocalParticle(particleFireName, particleFirePos, Vector3.zero, 2, transform);
        coolTimeCount = coolTime;

        AudioManager.Instance.PlaySoundByName(fireSoundName, 1);
        animManager.SetSpeed(fireAnimSpeed);
        animManager.Fire();
        BulletCount--;
        GameData.Instance.UseBulletCount += 1;
    }
}
