using UnityEngine;

/// <summary>
/// A level button of LevelBox.
/// </summary>
public class LevelItem : MonoBehaviour
{
    public EasyFontTextMesh levelText;
    public tk2dSprite starSprite;
    public GameObject lockSprite;

    private int chapter;
    private int level;
    private int difficulty;
    private bool isUnlock;

    public void Init()
    {
        isUnlock = false;
        lockSprite.SetActive(true);
        starSprite.gameObject.SetActive(false);
    }

    public void SetData(int chapter, int level, int difficulty, bool isUnlock)
    {
        this.chapter = chapter;
        this.level = level;
        this.difficulty = difficulty;
        this.isUnlock = isUnlock;

        levelText.text = level.ToString();
        lockSprite.SetActive(!isUnlock);

        // The saved star count is -1 until the level has been passed; then it is the grade, 0 to 4.
        // It is read only for an open level: a locked chapter comes with difficulty 0.
        int starCount = isUnlock ? PlayerData.Instance.GetLevelStarCount(chapter, difficulty, level) : -1;
        starSprite.gameObject.SetActive(starCount >= 0);
        if (starCount >= 0)
        {
            starSprite.SetSprite("star_" + starCount);
        }
    }

    public void LevelOnClick()
    {
        if (!isUnlock)
        {
            return;
        }
        AudioManager.Instance.PlaySound(SoundName.Click, 1f);

        LevelBox.Instance.CurLevelItem = this;
        LevelInfoBox.Instance.SetData(chapter, difficulty, level);
        UIManager.Instance.Show(UIBoxType.LevelInfoBox);
    }
}
