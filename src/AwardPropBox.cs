/*
 * Popup that shows the reward for opening a material. It asks OpenAwardManager for an id-to-count
 * result, turns that result into up to five centred slots, and closes when the get button is
 * clicked.
 */
using System.Collections.Generic;
using UnityEngine;
public class AwardPropBox : UIBoxBase
{
    public static AwardPropBox Instace;

    public Transform itemContainer;

    private int propId;

    List<int> propIdList = new List<int>();

    List<int> propCountList = new List<int>();

    public override void Init()
    {
        base.Init();
        // Static handle set when the box is initialised, so other code can reach the live
        // instance.
        Instace = this;
    }

    /// <summary>
    /// InitData
    /// </summary>
    public void InitData(int materialId)
    {
        propId = materialId;

        Dictionary<int, int> dicResult = OpenAwardManager.Instance.GenerateProp(materialId);

        // The lists are cleared because the same box is reused for every reward.
        propIdList.Clear();
        propCountList.Clear();
        // An id below 100 shows as one slot with its count. A larger id gets one slot per unit,
        // each with count 1, so {5:3, 120:2} gives three slots.
        foreach (int id in dicResult.Keys)
        {
            // 现有道具
            if (id < 100)
            {
                propIdList.Add(id);
                propCountList.Add(dicResult[id]);
            }
            else
            {
                for (int j = 0; j < dicResult[id]; j++)
                {
                    propIdList.Add(id);
                    propCountList.Add(1);
                }
            }
        }

        // 根据显示的物品种类数目，起始位置向左偏移
        int startPosition = 0;
        // Slots are 120 apart, and the start shifts left by 60 for each extra slot to centre the
        // row; three slots sit at -120, 0 and 120.
        switch (propIdList.Count)
        {
            case 1:
                startPosition = 0;
                break;

            case 2:
                startPosition = -60;
                break;

            case 3:
                startPosition = -120;
                break;

            case 4:
                startPosition = -180;
                break;

            case 5:
                startPosition = -240;
                break;

            default:
                startPosition = 0;
                break;
        }

        for (int i = 0; i < propIdList.Count; i++)
        {
            Transform itemTransform = itemContainer.Find("AwardPropItem" + i);
            itemTransform.localPosition = new Vector3(startPosition + i * 120, 0, 0);
            itemTransform.gameObject.SetActive(true);
            AwardPropItem awardPropItem = itemTransform.GetComponent<AwardPropItem>();
            awardPropItem.Init(propIdList[i], propCountList[i]);
        }

        // 多余的不必要显示的item隐藏
        for (int i = propIdList.Count; i < 5; i++)
        {
            // Slots left over from an earlier, larger reward are hidden, up to the fifth slot.
            Transform itemTransform = itemContainer.Find("AwardPropItem" + i);
            itemTransform.gameObject.SetActive(false);
        }
    }

    public override void Back()
    {
        base.Back();
    }

    public void GetOnClick()
    {
        AudioManager.Instance.PlaySound(SoundName.Click, 1);

        UIManager.Instance.Hide(UIBoxType.AwardPropBox);
    }
}
