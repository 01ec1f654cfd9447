/*
 * Spawns visual effects from the "ItemPool" spawn pool, positions and plays them, and returns them
 * to the pool from coroutines after a delay. Three effects are kept in fields: each Show spawns
 * one only if its field is empty, and each Hide stops it, despawns it and clears the field. Init
 * subscribes GamePause to GameData's pause event, which pauses or resumes two of those kept
 * effects. ShowDanKong turns an instance to face a surface normal, selects one quarter of its
 * texture by scene index and fades it out before despawning.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

public class ParticleManager : MonoSingletonBase<ParticleManager>
{
    private SpawnPool itemPool;

    /// <summary>
    /// Scratch value written and read only inside ShowBlood.
    /// </summary>
    private Vector3 bloodValue;

    /// <summary>
    /// Null while the effect is not spawned; the Show/Hide pair below uses that as its guard.
    /// </summary>
    private Transform banLightTran;
    private Transform guangLightTran;
    private Transform magicBulletTran;

    public override void Init()
    {
        itemPool = PoolManager.Pools["ItemPool"];

        GameData.Instance.GamePauseEvent += GamePause;
    }

    public void ShowLocalParticle(string prefabName, Vector3 position, Vector3 eulerAngles, float waitTime, Transform parentTran)
    {
        Transform particleTran = itemPool.Spawn(prefabName);
        // Parent is set before the local values below, so they are taken relative to parentTran.
        particleTran.parent = parentTran;
        particleTran.localPosition = position;
        particleTran.localEulerAngles = eulerAngles;
        particleTran.localScale = Vector3.one;

        // Expects the prefab to carry a ParticleSystem; GetComponent returns null otherwise.
        ParticleSystem ps = particleTran.GetComponent<ParticleSystem>();
        ps.Play();

        // The instance is despawned after waitTime whether or not its particles have finished.
        StartCoroutine(IEHideParticle(particleTran, waitTime));
    }

    public void ShowWorldParticle(string prefabName, Vector3 position, Vector3 eulerAngles, float waitTime)
    {
        Transform particleTran = itemPool.Spawn(prefabName);
        // World coordinates are used here and no parent is assigned.
        particleTran.position = position;
        particleTran.eulerAngles = eulerAngles;
        particleTran.localScale = Vector3.one;

        ParticleSystem ps = particleTran.GetComponent<ParticleSystem>();
        ps.Play();

        StartCoroutine(IEHideParticle(particleTran, waitTime));
    }

    public void ShowDanKong(string prefabName, Vector3 position, float waitTime, int sceneIdenx, Vector3 normal, Transform parentTran = null, bool isLocal = true)
    {
        Transform particleTran = itemPool.Spawn(prefabName);
        // With no parent given, the instance keeps the parent it already has after Spawn.
        if (parentTran != null)
        {
            particleTran.parent = parentTran;
        }

        if (isLocal)
        {
            particleTran.localPosition = position;
        }
        else
        {
            particleTran.position = position;
        }

        // The normal's components are tested in X, Z, Y order and the first nonzero one picks the
        // facing, so (0.7, 0.7, 0) counts as facing X. An all-zero normal leaves the spawned
        // rotation untouched.
        float tempMulX = Vector3.Dot(normal, Vector3.right);
        float tempMulZ = Vector3.Dot(normal, Vector3.forward);
        float tempMulY = Vector3.Dot(normal, Vector3.up);

        if (tempMulX != 0f)
        {
            if (tempMulX > 0f)
            {
                // Each branch adds a random roll about Z, from 0 to 359 degrees, since the int
                // overload of Random.Range excludes its upper bound.
                particleTran.eulerAngles = Vector3.up * 90f + Vector3.forward * (float)Random.Range(0, 360);
            }
            else
            {
                particleTran.eulerAngles = Vector3.up * -90f + Vector3.forward * (float)Random.Range(0, 360);
            }
        }
        else if (tempMulZ != 0f)
        {
            if (tempMulZ > 0f)
            {
                particleTran.eulerAngles = Vector3.zero + Vector3.forward * (float)Random.Range(0, 360); ;
            }
            else
            {
                particleTran.eulerAngles = Vector3.up * 180f + Vector3.forward * (float)Random.Range(0, 360); ;
            }
        }
        else if (tempMulY != 0f)
        {
            if (tempMulY > 0f)
            {
                // For normal (0, 1, 0) this gives euler angles (-90, 0, roll).
                particleTran.eulerAngles = Vector3.left * 90f + Vector3.forward * (float)Random.Range(0, 360);
            }
            else
            {
                particleTran.eulerAngles = Vector3.left * -90f + Vector3.forward * (float)Random.Range(0, 360);
            }
        }

        particleTran.localScale = Vector3.one * 0.1f;

        Material mat = particleTran.GetComponent<MeshRenderer>().material;
        if (mat != null)
        {
            // Every channel is 128/255, about 0.5, and the alpha channel is faded from this same
            // 128 in HideDanKong.
            mat.SetColor("_TintColor", new Color(128f, 128f, 128f, 128f) / 255f);

            // A 0.5 scale shows a quarter of the texture, and the offset picks which one: 0 is
            // (0,0), 1 is (0,0.5), 2 is (0.5,0.5), 3 is (0.5,0). Any other index leaves the scale
            // and offset as they were.
            if (sceneIdenx == 0)
            {
                mat.SetTextureScale("_MainTex", new Vector2(0.5f, 0.5f));
                mat.SetTextureOffset("_MainTex", new Vector2(0f, 0f));
            }
            else if (sceneIdenx == 1)
            {
                mat.SetTextureScale("_MainTex", new Vector2(0.5f, 0.5f));
                mat.SetTextureOffset("_MainTex", new Vector2(0f, 0.5f));
            }
            else if (sceneIdenx == 2)
            {
                mat.SetTextureScale("_MainTex", new Vector2(0.5f, 0.5f));
                mat.SetTextureOffset("_MainTex", new Vector2(0.5f, 0.5f));
            }
            else if (sceneIdenx == 3)
            {
                mat.SetTextureScale("_MainTex", new Vector2(0.5f, 0.5f));
                mat.SetTextureOffset("_MainTex", new Vector2(0.5f, 0f));
            }
        }

        // The same material is passed on so the fade changes the tint set above.
        StartCoroutine(HideDanKong(particleTran, mat, waitTime));
    }

    private IEnumerator HideDanKong(Transform particleTran, Material mat, float waitTime)
    {
        yield return new WaitForSeconds(waitTime);

        // The fade lasts 0.4 s: alpha drops 320 per second from 128, and 128 / 320 = 0.4, so it
        // reaches about zero as the loop ends. The last frame may push it slightly below zero.
        float tempTime = 0.4f;
        float alpha = 128f;

        while (tempTime > 0f)
        {
            // Uses scaled time, so both the wait and the fade follow Time.timeScale.
            float delaTime = Time.deltaTime;

            alpha -= delaTime * 320;
            tempTime -= delaTime;

            mat.SetColor("_TintColor", new Color(128f, 128f, 128f, alpha) / 255f);

            yield return null;
        }

        itemPool.Despawn(particleTran);
    }

    public void ShowBurningPartice(string prefabName, Vector3 position, float waitTime)
    {
        Transform particleTran = itemPool.Spawn(prefabName);
        // No parent is set, so localPosition acts on whatever parent the spawned instance already
        // has.
        particleTran.localPosition = position;
        particleTran.localEulerAngles = Vector3.zero;
        particleTran.localScale = Vector3.one;

        // Starts through BurningParticle.Init instead of calling ParticleSystem.Play.
        particleTran.GetComponent<BurningParticle>().Init(50f);

        StartCoroutine(IEHideParticle(particleTran, waitTime));
    }

    public void ShowDecelerationPartice(string prefabName, Vector3 position, float waitTime)
    {
        Transform particleTran = itemPool.Spawn(prefabName);
        // No Play call is made here, so playback depends on the prefab's own settings.
        particleTran.localPosition = position;
        particleTran.localEulerAngles = Vector3.zero;
        particleTran.localScale = Vector3.one;

        StartCoroutine(IEHideParticle(particleTran, waitTime));
    }

    public void ShowBlood(string prefabName, bool isLeft)
    {
        Transform particleTran = itemPool.Spawn(prefabName);
        // The int overloads give x from -200 to 199 and y from 0 to 99.
        particleTran.position = new Vector3(Random.Range(-200, 200), Random.Range(0, 100), 0f);

        if (isLeft)
        {
            // Left gives a Z rotation from 0 to 44 degrees, right from -45 to -1.
            bloodValue = new Vector3(0, 0, Random.Range(0, 45));
        }
        else
        {
            bloodValue = new Vector3(0, 0, Random.Range(-45, 0));
        }

        particleTran.eulerAngles = bloodValue;
        particleTran.localScale = Vector3.one;

        ParticleSystem ps = particleTran.GetComponent<ParticleSystem>();
        ps.Play();

        // Blood always stays for a fixed 2 seconds.
        StartCoroutine(IEHideParticle(particleTran, 2f));
    }

    private IEnumerator IEHideParticle(Transform particleTran, float waitTime)
    {
        // The instance is returned to the pool without being stopped first.
        yield return new WaitForSeconds(waitTime);

        itemPool.Despawn(particleTran);
    }

    public void ShowBanLight()
    {
        // Calling Show again while the effect is already live does nothing, so no second copy is
        // spawned.
        if (banLightTran != null)
        {
            return;
        }

        banLightTran = itemPool.Spawn("FX_xueban01");
        banLightTran.position = Vector3.zero;
        banLightTran.eulerAngles = Vector3.zero;
        banLightTran.localScale = Vector3.one;

        ParticleSystem ps = banLightTran.GetComponent<ParticleSystem>();
        ps.Play();
    }

    public void HideBanLight()
    {
        if (banLightTran == null)
        {
            return;
        }

        ParticleSystem ps = banLightTran.GetComponent<ParticleSystem>();
        ps.Stop();

        itemPool.Despawn(banLightTran);
        // Clearing the field lets the next ShowBanLight spawn a fresh instance.
        banLightTran = null;
    }

    public void ShowGuangLight()
    {
        if (guangLightTran != null)
        {
            return;
        }

        guangLightTran = itemPool.Spawn("FX_xueguang");
        guangLightTran.position = Vector3.zero;
        guangLightTran.eulerAngles = Vector3.zero;
        guangLightTran.localScale = Vector3.one;

        ParticleSystem ps = guangLightTran.GetComponent<ParticleSystem>();
        ps.Play();
    }

    public void HideGuangLight()
    {
        if (guangLightTran == null)
        {
            return;
        }

        ParticleSystem ps = guangLightTran.GetComponent<ParticleSystem>();
        ps.Stop();

        itemPool.Despawn(guangLightTran);
        guangLightTran = null;
    }

    public void ShowMagicBullet()
    {
        if (magicBulletTran != null)
        {
            return;
        }

        magicBulletTran = itemPool.Spawn("FX_yindan01");
        magicBulletTran.position = Vector3.zero;
        magicBulletTran.eulerAngles = Vector3.zero;
        magicBulletTran.localScale = Vector3.one;

        ParticleSystem ps = magicBulletTran.GetComponent<ParticleSystem>();
        ps.Play();
    }

    public void HideMagicBullet()
    {
        if (magicBulletTran == null)
        {
            return;
        }

        ParticleSystem ps = magicBulletTran.GetComponent<ParticleSystem>();
        ps.Stop();

        itemPool.Despawn(magicBulletTran);
        magicBulletTran = null;
    }

    /// <summary>
    /// Only ban and guang are paused and resumed; the magic bullet and pooled one-shot effects are
    /// not touched. Play on resume continues a paused system.
    /// </summary>
    private void GamePause(bool isPause)
    {
        if (isPause)
        {
            if (banLightTran != null)
            {
                ParticleSystem ps = banLightTran.GetComponent<ParticleSystem>();
                ps.Pause();
            }

            if (guangLightTran != null)
            {
                ParticleSystem ps = guangLightTran.GetComponent<ParticleSystem>();
                ps.Pause();
            }
        }
        else
        {
            if (banLightTran != null)
            {
                ParticleSystem ps = banLightTran.GetComponent<ParticleSystem>();
                ps.Play();
            }

            if (guangLightTran != null)
            {
                ParticleSystem ps = guangLightTran.GetComponent<ParticleSystem>();
                ps.Play();
            }
        }
    }
}
