/*
 * Shows one reward and grants it to the player during setup, so each Init call awards it again.
 */
using UnityEngine;

public class AwardPropItem : MonoBehaviour
{
    #region Components

    public tk2dSprite iconSprite;
    public tk2dSprite bgSprite;
    public EasyFontTextMesh countText;

    #endregion

    #region Fields

    private int propType;

    #endregion

    #region Public Methods

    public void Init(int propId, int propCount)
    {
        // Ids below 100 are ordinary props mapped to PropType by subtracting one; larger ids
        // create an amulet instead.
        if (propId < 100)
        {
            PropType type = (PropType)(propId - 1);
            iconSprite.SetSprite(PropData.Instance.GetIconName(propId));
            PropQualityType quality = PropData.Instance.GetPropQualityType(propId);
            bgSprite.SetSprite("prop_" + quality.ToString().ToLower() + "_bg");

            PlayerData.Instance.AddPropCount(type, propCount);
            countText.text = "x" + propCount.ToString();
        }
        else
        {
            AmuletManager.Instance.GeneraterAmulet(propId);
            iconSprite.SetSprite("amulet");
            // Quality is the tens digit of the id's last two digits: id 1234 gives 34 / 10 = 3.
            int propQuality = propId % 100 / 10;
            PropQualityType quality = (PropQualityType)propQuality;
            bgSprite.SetSprite("prop_" + quality.ToString().ToLower() + "_bg");
            countText.text = string.Empty;
        }
    }

    #endregion
}
