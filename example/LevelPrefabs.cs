using System;
using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// The prefab table of the level scenes: what the names of the player rig, the weapons, the
/// zombies and the level's boxes cannot give. Also the shapes of the level map boxes.
/// </summary>
public static class LevelPrefabs
{
    public static readonly Dictionary<string, Action<GameObject>> Table = new Dictionary<string, Action<GameObject>>
    {
        // The ground's top is at -2.13, the height at which the grenades put their blasts and
        // areas and the level's points put what stands on them.
        { "Ground", obj => Wall(obj, new Vector3(0f, -2.63f, 0f), new Vector3(200f, 1f, 200f)) },
        { "Wall", obj => Wall(obj, new Vector3(0f, 17.87f, 60f), new Vector3(200f, 40f, 1f)) },
        { "PlayerController", PlayerRig },
        // The pool makes the NPC at its start, as PoolManager's preload does, so that
        // NpcController.Instance is there when PlayerController.Init hands it the gun.
        { "ItemPool", obj => obj.AddComponent<Preload>().prefabNames = new[] { "npc" } },
        { "Gun11", Gun<OnceWeapon> },
        { "Gun12", Gun<OnceWeapon> },
        { "Gun21", Gun<OnceWeapon> },
        { "Gun22", Gun<OnceWeapon> },
        { "Gun31", Gun<OnceWeapon> },
        { "Gun32", Gun<OnceWeapon> },
        { "Gun41", Gun<MoreWeapon> },
        { "Gun42", Gun<MoreWeapon> },
        { "Gun51", Gun<OnceWeapon> },
        { "Gun52", Gun<OnceWeapon> },
        { "Zombie1", Zombie<CommonZombieItem> },
        { "Zombie2", Zombie<CommonZombieItem> },
        { "Zombie3", Zombie<CommonZombieItem> },
        { "BambooZombie1", Zombie<BambooZombieItem> },
        { "ZombieArrow", obj => obj.AddComponent<ZombieArrowManager>() },
        { "npc", Npc },
        { "dankong", obj => obj.AddComponent<MeshRenderer>() },
        { "GamePlayerUI", obj => Prefabs.Child<tk2dClippedSprite>(obj, "hpSprite").SetSprite("hp_bar") },
        { "RebornBox", obj =>
            {
                RebornBox box = obj.GetComponent<RebornBox>();
                box.rewardSpriteArr = Prefabs.Children<tk2dSprite>(obj, "rewardSprite", 0, 3);
                box.rewardBgSpriteArr = Prefabs.Children<tk2dSprite>(obj, "rewardBgSprite", 0, 3);
            }
        },
        // A card takes taps on its own collider, which its flip turns off.
        { "RewardBox", obj => Array.ForEach(Prefabs.Children<RewardItem>(Prefabs.Child(obj, "itemContainer", null), "RewardItem", 0, 3), item => item.gameObject.AddComponent<BoxCollider>()) },
        { "HighExplosiveGrenade", Grenade },
        { "ClusterGrenade", Grenade },
        { "BurningGrenade", Grenade },
        { "DecelerationGrenade", Grenade },
        { "BurningParticle", Area },
        { "DecelerationParticle", Area },
    };

    /// <summary>
    /// The effects: each a plain object with its ParticleSystem.
    /// </summary>
    private static readonly string[] particles =
    {
        "FX_qiangkou01", "FX_qiangkou02", "FX_qiangkou03", "FX_qiangkou04", "FX_qiangkou05",
        "FX_shouji01", "FX_shouqiang_zidan01", "FX_baotou01", "FX_zhuahen01", "FX_BOSS_shouji01", "FX_NPC_zidan01",
        "FX_xueban01", "FX_xueguang", "FX_yindan01", "FX_jiaxue01", "FX_shoulei_kongzhong01",
        "FX_shoulei_gaobao01", "FX_shoulei_jisu01", "FX_shoulei_bingshuang02", "UI_kapai01",
    };

    static LevelPrefabs()
    {
        foreach (string name in particles)
        {
            Table[name] = obj => obj.AddComponent<ParticleSystem>();
        }
    }

    /// <summary>
    /// Ground and walls: boxes tagged "Wall" on the layer "Wall" (16) that the guns' rays hit.
    /// </summary>
    private static void Wall(GameObject obj, Vector3 center, Vector3 size)
    {
        obj.tag = "Wall";
        obj.layer = 16;
        BoxCollider box = obj.AddComponent<BoxCollider>();
        box.center = center;
        box.size = size;
    }

    /// <summary>
    /// The player: a NavMeshAgent on the root, and under a pivot at eye height the camera that the
    /// guns hang on. The pivot shakes on a hit (EffectManager), the camera turns with the look.
    /// </summary>
    private static void PlayerRig(GameObject obj)
    {
        obj.AddComponent<NavMeshAgent>();
        GameObject pivot = Prefabs.Child(obj, "CameraPivot", null);
        // The eyes: the root stands on the ground.
        pivot.transform.localPosition = new Vector3(0f, 1.6f, 0f);
        pivot.AddComponent<EffectManager>();
        GameObject camera = Prefabs.Child(pivot, "Camera", typeof(Camera));
        camera.AddComponent<CameraManager>();
        Prefabs.Fill(camera, 2);
    }

    /// <summary>
    /// A grenade: the ball that meets the ground, a wall or a zombie, and its model.
    /// </summary>
    private static void Grenade(GameObject obj)
    {
        obj.AddComponent<SphereCollider>().radius = 0.1f;
        Prefabs.Child(obj, "Model", typeof(MeshRenderer));
    }

    /// <summary>
    /// The fire or ice patch: a trigger on the ground with a kinematic Rigidbody, on the layer
    /// "Ignore Raycast" (2), which meets only the zombies and the walls (GameRunner.Boot).
    /// </summary>
    private static void Area(GameObject obj)
    {
        obj.layer = 2;
        obj.AddComponent<Rigidbody>().isKinematic = true;
        BoxCollider area = obj.AddComponent<BoxCollider>();
        area.isTrigger = true;
        area.size = new Vector3(4f, 2f, 4f);
    }

    private static void Gun<T>(GameObject obj) where T : WeaponBase
    {
        obj.AddComponent<Animator>();
        obj.AddComponent<T>().animManager = obj.AddComponent<AnimatorManager>();
    }

    /// <summary>
    /// A zombie: agent and obstacle on the root, the animated model, and the head and body hit
    /// boxes under "Colliders", tagged "Zombie" on the layer "Zombie" (15).
    /// </summary>
    private static void Zombie<T>(GameObject obj) where T : ZombieItem
    {
        obj.AddComponent<T>();
        obj.AddComponent<NavMeshAgent>();
        obj.AddComponent<NavMeshObstacle>();
        GameObject model = Prefabs.Child(obj, "Model", typeof(Animator));
        model.AddComponent<ZombieAnimatorManager>();
        model.AddComponent<SkinnedMeshRenderer>();
        GameObject colliders = Prefabs.Child(obj, "Colliders", null);
        HitBox(colliders, "Head", new Vector3(0f, 1.7f, 0f), new Vector3(0.3f, 0.3f, 0.3f), ZombieCollider.ColliderType.Head);
        HitBox(colliders, "Body", new Vector3(0f, 1f, 0f), new Vector3(0.6f, 1f, 0.4f), ZombieCollider.ColliderType.Body);
    }

    private static void HitBox(GameObject colliders, string name, Vector3 center, Vector3 size, ZombieCollider.ColliderType type)
    {
        GameObject box = Prefabs.Child(colliders, name, typeof(BoxCollider));
        box.tag = "Zombie";
        box.layer = 15;
        box.GetComponent<BoxCollider>().center = center;
        box.GetComponent<BoxCollider>().size = size;
        box.AddComponent<ZombieCollider>().colliderType = type;
    }

    /// <summary>
    /// The escorted NPC: its animator, the muzzle it shoots from at chest height, and a trigger
    /// (with a kinematic Rigidbody) that notices the zombies coming near.
    /// </summary>
    private static void Npc(GameObject obj)
    {
        Transform muzzle = Prefabs.Child(obj, "targetTran", null).transform;
        muzzle.localPosition = new Vector3(0f, 1.2f, 0f);
        obj.AddComponent<NpcController>().targetTran = muzzle;
        obj.AddComponent<Animator>();
        obj.AddComponent<NpcAnimatorManager>();
        obj.AddComponent<Rigidbody>().isKinematic = true;
        SphereCollider sight = obj.AddComponent<SphereCollider>();
        sight.isTrigger = true;
        sight.radius = 10f;
    }

    /// <summary>
    /// Three chapter pages of seven level items (the first is the tutorial's), the difficulty list (under its menu and the box's
    /// drop-down background) whose entries are the difficulties 0-2, and a page dot per chapter.
    /// </summary>
    public static void LevelBox(GameObject obj)
    {
        LevelBox box = obj.GetComponent<LevelBox>();
        box.chapterContainer = Prefabs.Child(obj, "chapterContainer", null).transform;
        for (int i = 1; i <= 3; i++)
        {
            foreach (LevelItem item in Prefabs.Children<LevelItem>(Prefabs.Child(box.chapterContainer.gameObject, "Chapter" + i, null), "LevelItem", 1, 7))
            {
                item.lockSprite.AddComponent<tk2dSprite>().SetSprite("level_lock");
            }
        }
        // The tutorial lifts the first level of the first chapter.
        box.btnLevelTran = box.chapterContainer.Find("Chapter1/LevelItem1");
        box.dropDownMenu = Prefabs.Child<tk2dUIDropDownMenu>(obj, "dropDownMenu");
        box.dropDownMenu.SendMessageTarget = obj;
        box.dropDownMenu.SelectedItemChangeReceiverMethodName = "DropItemOnClick";
        box.dropDownBg = Prefabs.Child(box.dropDownMenu.gameObject, "dropDownBg", null);
        box.itemContainer = Prefabs.Child(box.dropDownBg, "itemContainer", null).transform;
        DropDownItem[] items = Prefabs.Children<DropDownItem>(box.itemContainer.gameObject, "DropDownItem", 1, 3);
        for (int i = 0; i < items.Length; i++)
        {
            items[i].Index = i;
            items[i].gameObject.AddComponent<tk2dUIDropDownItem>().Index = i;
        }
        box.pointArr = Prefabs.Children<Transform>(obj, "point", 0, 3);
    }

    /// <summary>
    /// Three rewards, two recommended guns, and two equipped-gun slots; the second slot is
    /// weaponItem2.
    /// </summary>
    public static void LevelInfoBox(GameObject obj)
    {
        LevelInfoBox box = obj.GetComponent<LevelInfoBox>();
        box.rewardSpriteArr = Prefabs.Children<tk2dSprite>(obj, "rewardSprite", 0, 3);
        box.rewardBgSpriteArr = Prefabs.Children<tk2dSprite>(obj, "rewardBgSprite", 0, 3);
        box.commendSpriteArr = Prefabs.Children<tk2dSprite>(obj, "commendSprite", 0, 2);
        box.commendTextArr = Prefabs.Children<EasyFontTextMesh>(obj, "commendText", 0, 2);
        box.weaponItem2 = Prefabs.Child(obj, "weaponItem2", null);
        GameObject[] slots = { Prefabs.Child(obj, "weaponItem1", null), box.weaponItem2 };
        box.gunSpriteArr = Array.ConvertAll(slots, slot => Prefabs.Child<tk2dSprite>(slot, "gunSprite"));
        box.levelTextArr = Array.ConvertAll(slots, slot => Prefabs.Child<EasyFontTextMesh>(slot, "gunLevelText"));
        box.btnGreenArr = Array.ConvertAll(slots, slot => Prefabs.Child(slot, "btnGreen", null));
        box.btnRedArr = Array.ConvertAll(slots, slot => Prefabs.Child(slot, "btnRed", null));
    }

    /// <summary>
    /// What PoolManager's preload does: the pool makes its instances at its start and keeps them
    /// despawned until they are spawned.
    /// </summary>
    public class Preload : MonoBehaviour
    {
        public string[] prefabNames;

        private void Awake()
        {
            SpawnPool pool = GetComponent<SpawnPool>();
            foreach (string prefabName in prefabNames)
            {
                pool.Despawn(pool.Spawn(prefabName, null));
            }
        }
    }
}
