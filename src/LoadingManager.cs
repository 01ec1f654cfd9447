/*
 * Runs the loading screen. On the first load in a process, Awake performs the one-time setup.
 * Start shows a random tip and role picture, clears player, game and scene-object state, saves,
 * and starts a coroutine that loads Global.CurrentSceneName asynchronously with activation held
 * back. The coroutine raises the shown percentage one step per frame toward the real progress,
 * fills it to 100 once loading reaches 0.9, then lets the scene activate and records its type.
 * Meanwhile Update turns a transform in 60-degree steps every 0.1 seconds.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using Random = UnityEngine.Random;

public class LoadingManager : MonoBehaviour
{
    public float Speed = 60f;

    public Transform animTran;
    private float animTime = 0.0f;

    public EasyFontTextMesh progressValueText;

    public EasyFontTextMesh tipText;

    public tk2dSprite roleSprite;

    private AsyncOperation Async;

    /// <summary>
    /// The one-time platform, analytics, amulet and chest setup runs only on the first load in a
    /// process.
    /// </summary>
    void Awake()
    {
        if (Global.IsFirstIn)
        {
            Global.IsFirstIn = false;

            CollectInfoEvent.Init();
            AmuletManager.Instance.Init();
            OpenAwardManager.Instance.Init();
            PlatformSetting.Instance.Init();
        }
    }

    void Start()
    {
        StartCoroutine("IELoadScene");

        int dataNum = TipData.Instance.GetDataRow();
        // Integer Random.Range excludes its upper bound, so tip ids run from 1 to dataNum
        // inclusive.
        tipText.text = "小提示：" + TipData.Instance.GetDesc(Random.Range(1, dataNum + 1));

        // Picks one of role_1 to role_4, because the bound 5 is exclusive.
        roleSprite.SetSprite("role_" + Random.Range(1, 5));

        PlayerData.Instance.Clear();
        GameData.Instance.Clear();
        PublicSceneObject.Instance.Clear();
        PlayerData.Instance.SaveData() ;
    }

    void Update()
    {
        if (animTime <= 0.0f)
        {
            animTime = 0.1f;
            this.animTran.localEulerAngles += new Vector3(0.0f, 0.0f, 60.0f);
        }
        else
        {
            animTime -= Time.deltaTime;
        }
    }

    IEnumerator IELoadScene()
    {
        // Any scene name other than UIScene is reported as GameScene in both analytics events.
        String TargetName = Global.CurrentSceneName.CompareTo("UIScene") == 0 ? "UIScene" : "GameScene";
        CollectInfoEvent.SendEvent(CollectInfoEventType.Loading, "State",
            "Start Level" + PlayerData.Instance.GetCurrentLevelId() + " To:" + TargetName);

        int displayProgress = 0;
        int toProgress = 0;

        Async = SceneManager.LoadSceneAsync(Global.CurrentSceneName);
        Async.allowSceneActivation = false;

        // While allowSceneActivation is false, Unity holds progress at 0.9, so waiting for 1 would
        // never end.
        while (Async.progress < 0.9f) //0.9
        {
            toProgress = (int) (Async.progress*100);

            // Each step waits for one frame, so a jump from 10 to 40 is shown over 30 frames.
            while (displayProgress < toProgress)
            {
                displayProgress++;

                SetLoadingPercentage(displayProgress);

                yield return new WaitForEndOfFrame();
            }

            yield return null;
        }

        toProgress = 100;

        while (displayProgress < toProgress) //填满0.9-1
        {
            displayProgress++;

            SetLoadingPercentage(displayProgress);

            yield return new WaitForEndOfFrame();
        }

        Async.allowSceneActivation = true;

        // Enum.Parse throws if the scene name has no matching SceneType member.
        PublicSceneObject.Instance.sceneType =
            (SceneType) Enum.Parse(typeof (SceneType), Global.CurrentSceneName);


        CollectInfoEvent.SendEvent(CollectInfoEventType.Loading, "State",
            "End Level" + PlayerData.Instance.GetCurrentLevelId() + " To:" + TargetName);
    }

    private void SetLoadingPercentage(int displayProgree)
    {
        progressValueText.text = displayProgree + "%";
    }

}
