/*
 * Holds a tiled bar sprite and its editor-set width and height, and SetProgress scales the width
 * by the value clamped to the range 0 to 1.
 */
using UnityEngine;

public class ProgressBar : MonoBehaviour
{
    //要控制进度的条(这个有改变贴图后设置图片是否重复的选项)
    public tk2dTiledSprite ProgressSprite;

    //条的宽度，值均为在编辑器中设置好的值
    public float width = 8.0f;

    //条的高度，值均为在编辑器中设置好得到值
    public float hight = 6.0f;

    public void SetProgress(float value)
    {
        float newWidth = width * Mathf.Clamp01(value);
    }
}
