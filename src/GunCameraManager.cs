/*
 * Registers the most recently awakened instance in a static field and shows or hides its own game
 * object on request.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class GunCameraManager : MonoBehaviour
{
    public static GunCameraManager Instance;

    void Awake()
    {
        Instance = this;
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
