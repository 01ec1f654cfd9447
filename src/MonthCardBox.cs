/*
 * Shows the month card gift offer: Init configures the pay UI and shows the first granted prop's
 * icon, quality background and count. Show fills the price into the button and sends a show event.
 * BuyOnClick starts payment with BuyCallBack as its callback. On a "Success" result the callback
 * closes the box, records the purchase state and grants every prop in the configured arrays.
 */
using UnityEngine;
using System;

public class MonthCardBox : UIBoxBase
{
	public tk2dSprite iconSprite;
	public tk2dSprite bgSprite;
	public EasyFontTextMesh countText;
	
	public EasyFontTextMesh titleText;
	public EasyFontTextMesh hintText1;
	public EasyFontTextMesh hintText2;
	public EasyFontTextMesh buyText;
	
	public tk2dSprite closeSprite;
	public GameObject btnClose;
	public BoxCollider buyBoxCollider;
	
	/// <summary>
	/// Parallel arrays from PayJsonData: entry i of propCountArr is the amount for prop id i of
	/// propIdArr.
	/// </summary>
	private int[] propIdArr;
	private int[] propCountArr;
	
	public override void Init ()
	{
		base.Init ();
		PayUIConfigurator.PayUIConfig(PayType.MonthCardGift,titleText,hintText1,hintText2,buyText,closeSprite,btnClose,null,buyBoxCollider,null);
		
		this.propIdArr = SingletonBase<PayJsonData>.Instance.GetPropTypeArr( PayType.MonthCardGift );
		this.propCountArr = SingletonBase<PayJsonData>.Instance.GetPropCountArr( PayType.MonthCardGift );
		// Only the first prop is shown, so both arrays need at least one entry.
		PropQualityType quality = PropData.Instance.GetPropQualityType( this.propIdArr[0] );
		
		this.iconSprite.SetSprite( PropData.Instance.GetIconName( this.propIdArr[0] ) );
		// The background sprite name comes from the quality name in lower case; a Rare prop gives
		// "prop_rare_bg".
		this.bgSprite.SetSprite( ("prop_" + quality.ToString().ToLower() + "_bg") );
		this.countText.text = "x" + this.propCountArr[0];
	}
	
	public override void Show ()
	{
		base.Show ();
		
		// The "￥" placeholder in the configured button text is replaced with the cost, rebuilt on
		// every Show so a changed cost is picked up.
		this.buyText.text = SingletonBase<PayJsonData>.Instance.GetButtonText( PayType.MonthCardGift ).Replace( "￥", SingletonBase<PlayerData>.Instance.GetMonthCardGiftCost().ToString() );
		CollectInfoEvent.SendGiftEvent( CollectInfoEventType.Gift_MonthCardGift, GiftEventType.Show, new string[]{ "Level", SingletonBase<PlayerData>.Instance.GetCurrentLevelId().ToString() } );
	}
	
	void CloseOnClick()
	{
		AudioManager.Instance.PlaySound(SoundName.Click, 1f);
		UIManager.Instance.Hide( UIBoxType.MonthCardBox );
		// After closing, the guide resumes on the home box if the guide state is set.
		if ( PlayerData.Instance.GetGuideState() )
		{
			HomeBox.Instance.ShowGuide();
		}
	}
	
	void DetailOnClick()
	{
		AudioManager.Instance.PlaySound(SoundName.Click, 1f);
		UIManager.Instance.Show( UIBoxType.MonthCardDetailDialog );
	}
	
	void BuyCallBack( string result )
	{
		// Any result other than exactly "Success" leaves the player's data untouched.
		if ( result.CompareTo( "Success" ) != 0 ) return;
		
		UIManager.Instance.Hide( UIBoxType.MonthCardBox );
		if ( SingletonBase<PlayerData>.Instance.GetGuideState() )
		{
			HomeBox.Instance.ShowGuide();
		}
		
		CollectInfoEvent.SendGiftEvent( CollectInfoEventType.Gift_MonthCardGift, GiftEventType.Pay, new string[]{ "Level", SingletonBase<PlayerData>.Instance.GetCurrentLevelId().ToString() } );
		SingletonBase<PlayerData>.Instance.SetMonthCardGiftState( true );
		SingletonBase<PlayerData>.Instance.SetMonthCardGiftAutoRenewState( true );
		// Stores only the month number, 1 to 12, from the local clock.
		SingletonBase<PlayerData>.Instance.SetBuyMonthCardDate( DateTime.Now.Month );
		SingletonBase<PlayerData>.Instance.SetMonthCardGiftRewardsState( true );
		for ( int index = 0; index < this.propIdArr.Length; ++index )
		{
			// Prop ids are one above PropType values, so id 5 is granted as PropType 4.
			PropType type = (PropType)(this.propIdArr[index] - 1);
			SingletonBase<PlayerData>.Instance.AddPropCount( type, this.propCountArr[index] );
		}
	}
	
	void BuyOnClick()
	{
		AudioManager.Instance.PlaySound(SoundName.Click, 1f);
		// The payment result arrives asynchronously through BuyCallBack; the click event is sent
		// right after the request is made.
		PayBuild.PayBuildPayManage.Instance.Pay( 17, new PayBuild.PayBuildPayManage.PayCallBack( this.BuyCallBack ) );
		CollectInfoEvent.SendGiftEvent( CollectInfoEventType.Gift_MonthCardGift, GiftEventType.Click, new string[]{ "Level", SingletonBase<PlayerData>.Instance.GetCurrentLevelId().ToString() } );
	}
}
