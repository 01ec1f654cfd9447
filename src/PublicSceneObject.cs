/*
 * A scene-spanning object that holds the current scene type, sends the Escape key, which is the
 * Android back button, to a single replaceable handler, and saves player data on pause and when
 * the object is disabled.
 */
using System;
using UnityEngine;

public class PublicSceneObject : MonoSingletonBase<PublicSceneObject>
{
    public SceneType sceneType;

    public bool isReceiveAndroidBackKeyEvent;

    public Action AndroidBackKeyEvent = null;


    public override void Init()
    {
        sceneType = SceneType.UIScene;
        isReceiveAndroidBackKeyEvent = true;
        // Keeps this object alive across scene loads, so sceneType and the handler survive the
        // loading scene.
        UnityEngine.Object.DontDestroyOnLoad(gameObject);
    }

    public void Clear()
    {
        AndroidBackKeyEvent = null;
    }

    void OnApplicationPause(bool isPause)
    {
        if (isPause)
        { //暂停的时候把帧数降到0并保存数据
            // Pausing drops the frame-rate target to 0, and resuming sets it back to 30.
            Application.targetFrameRate = 0;
            PlayerData.Instance.SaveData();
        }
        else
        {//重新开始恢复帧数
            Application.targetFrameRate = 30;
        }
    }

    void OnDisable()
    {   //当游戏退出的时候保存游戏数据
        PlayerData.Instance.SaveData();
    }

    private void Update()
    {
        if (Input.GetKeyDown (KeyCode.Escape))  //安卓手机返回键
        {
            if (!isReceiveAndroidBackKeyEvent)
            {
                return;
            }

            // A single delegate slot that Clear resets, and while it is null Escape does nothing.
            if (AndroidBackKeyEvent != null)
            {
                AndroidBackKeyEvent();
            }
        }
    }
}
