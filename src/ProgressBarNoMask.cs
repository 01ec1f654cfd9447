/*
 * Shows progress by resizing a sliced sprite horizontally while keeping the editor-set height.
 */
using UnityEngine;

public class ProgressBarNoMask : MonoBehaviour
{
    //要控制进度的条(这个有改变贴图后设置图片是否重复的选项)
    public tk2dSlicedSprite progressSliceSprite;

    //条的宽度，值均为在编辑器中设置好的值
    public float width;

    //条的高度，值均为在编辑器中设置好得到值
    public float hight;

    public void SetProgress(float percent)
    {
        //根据值调整ProgressSprite的宽度
        float newWidth = width * Mathf.Clamp01(percent);

        // For example, width 8 and percent 0.25 give dimensions of 2 by hight. Values outside 0 to
        // 1 are clamped first.
        progressSliceSprite.dimensions = new Vector2(newWidth, hight);
    }
}
