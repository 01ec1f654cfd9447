using UnityEngine;

public class SpecialEffectSkill : MonoBehaviour
{
    /// <summary>
    /// G图被击杀增加子弹数
    /// </summary>
    private int gainBullet = 5;  

}
