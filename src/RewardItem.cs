/*
 * One reward card. InitData draws a prop or amulet from RewardManager, grants it to the player at
 * once, fills the front face and turns the back face into view. A tap flips the card and reports
 * to the owning RewardBox.
 */
using UnityEngine;
using DG.Tweening;

public class RewardItem : MonoBehaviour
{
    public tk2dSprite iconSprite;

    public tk2dSprite bgSprite;

    public EasyFontTextMesh countText;

    public EasyFontTextMesh nameText;

    public EasyFontTextMesh qualityText;

    public Transform cardBackTran;

    public Transform cardForwardTran;

    private RewardBox rewardBox;

    public void InitData(RewardBox box)
    {
        rewardBox = box;
        // Both faces start edge-on at 90 degrees, so neither is visible until a tween turns one of
        // them in.
        cardBackTran.localEulerAngles = new Vector3(0, 90, 0);
        cardForwardTran.localEulerAngles = new Vector3(0, 90, 0);
        // A card flipped at an earlier showing can be tapped again.
        transform.GetComponent<BoxCollider>().enabled = true;

        // The id and count are taken from RewardManager in that order. The reward is granted here,
        // when the card is dealt, not when it is flipped.
        int propId = RewardManager.Instance.GetPropId();
        int count = RewardManager.Instance.GetPropCount();
        if (propId < 100)
        {
            // Prop ids start at 1 and the enum at 0, hence the -1.
            PropType type = (PropType)(propId - 1);
            iconSprite.SetSprite(PropData.Instance.GetIconName(propId));
            PropQualityType qualityType = PropData.Instance.GetPropQualityType(propId);
            SetTextColor(qualityType);
            bgSprite.SetSprite("prop_" + qualityType.ToString().ToLower() + "_bg");
            PlayerData.Instance.AddPropCount(type, count);
            countText.text = "x" + count;
            nameText.text = PropData.Instance.GetPropName(propId);
        }
        else
        {
            iconSprite.SetSprite("amulet");
            // Amulet ids carry the quality in the tens digit, as in RebornBox: 134 gives 3.
            int quality = (propId % 100) / 10;
            PropQualityType type = (PropQualityType)(quality);
            SetTextColor(type);
            bgSprite.SetSprite("prop_" + type.ToString().ToLower() + "_bg");
            AmuletManager.Instance.GeneraterAmulet(propId);
            countText.text = string.Empty;
            nameText.text = "护身符";
        }
        // After a 0.5 s delay the back face turns over 0.3 s to 360 degrees, which is face-on.
        cardBackTran.DOLocalRotate(new Vector3(0, 360f, 0), 0.3f).SetEase(Ease.Linear).SetDelay(0.5f);
    }

    void SetTextColor(PropQualityType itemType)
    {
        // Unknown qualities keep white text and leave the quality label unchanged.
        Color color = Color.white;
        switch (itemType)
        {
            case PropQualityType.Normal:
                qualityText.text = "普通";
                color = new Color(125f / 255f, 123f / 255f, 124f / 255f, 1f);
                break;
            case PropQualityType.Rare:
                qualityText.text = "稀有";
                color = new Color(45f / 255f, 167f / 255f, 241f / 255f, 1f);
                break;
            case PropQualityType.Epic:
                qualityText.text = "史诗";
                color = new Color(255f / 255f, 61f / 255f, 246f / 255f, 1f);
                break;
            case PropQualityType.Legend:
                qualityText.text = "传说";
                color = new Color(251f / 255f, 168f / 255f, 70f / 255f, 1f);
                break;
            default:
                break;
        }
        nameText.FontColorTop = color;
        nameText.FontColorBottom = color;
        qualityText.FontColorTop = color;
        qualityText.FontColorBottom = color;
    }

    private void ItemOnClick()
    {
        AudioManager.Instance.PlaySound(SoundName.Click, 1);
        ParticleManager.Instance.ShowLocalParticle("UI_kapai01", Vector3.zero, Vector3.zero, 3f, transform);
        // Flip: the back turns edge-on, then the front turns in; the collider is disabled at the tap
        // so one card counts only once.
        transform.GetComponent<BoxCollider>().enabled = false;
        cardBackTran.DOLocalRotate(new Vector3(0, 90f, 0), 0.2f).SetEase(Ease.Linear).OnComplete(() =>
        {
            cardForwardTran.DOLocalRotate(new Vector3(0, 0f, 0), 0.2f).SetEase(Ease.Linear);
            // The box is notified once the back is edge-on, while the front is still turning in.
            rewardBox.GetCardReward();
        });
    }
}
