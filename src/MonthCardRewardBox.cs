/*
 * Shows the month card reward box with the first configured prop's icon, quality background and
 * count; on collect it hides itself, grants every prop from the arrays and marks the month card
 * rewards state.
 */
using UnityEngine;
using System;

public class MonthCardRewardBox : UIBoxBase
{
	public tk2dSprite iconSprite;
	public tk2dSprite bgSprite;
	public EasyFontTextMesh countText;
	
	int[] propIdArr;
	int[] propCountArr;
	
	public override void Init ()
	{
		base.Init ();
		
		this.propIdArr = SingletonBase<PayJsonData>.Instance.GetPropTypeArr( PayType.MonthCardGift );
		this.propCountArr = SingletonBase<PayJsonData>.Instance.GetPropCountArr( PayType.MonthCardGift );
		// Only the first prop is displayed, so the arrays need at least one entry.
		PropQualityType quality = PropData.Instance.GetPropQualityType( this.propIdArr[0] );
		
		this.iconSprite.SetSprite( PropData.Instance.GetIconName( this.propIdArr[0] ) );
		this.bgSprite.SetSprite( ("prop_" + quality.ToString().ToLower() + "_bg") );
		this.countText.text = "x" + this.propCountArr[0];
	}
	
	void GetOnClick()
	{
		AudioManager.Instance.PlaySound(SoundName.Click, 1f);
		UIManager.Instance.Hide( UIBoxType.MonthCardRewardBox );
		
		for ( int index = 0; index < this.propIdArr.Length; ++index )
		{
			// Prop ids map to PropType by subtracting one, the same mapping used when buying.
			PropType type = (PropType)(this.propIdArr[index] - 1);
			PlayerData.Instance.AddPropCount( type, this.propCountArr[index] );
		}
		// The rewards state is set after the props are added.
		SingletonBase<PlayerData>.Instance.SetMonthCardGiftRewardsState( true );
	}
}
