/*
 * Shows a detail dialog whose text is rebuilt on each Show by replacing the "￥" placeholder in
 * detailStr with the current month card cost.
 */
using UnityEngine;
using System;

public class MonthCardDetailDialog : UIBoxBase
{
	public EasyFontTextMesh detailText;
	
	string detailStr = "超值礼包   ￥元/月";
	
	public override void Init ()
	{
		base.Init ();
	}
	
	public override void Show ()
	{
		base.Show ();
		
		this.detailText.text = this.detailStr.Replace( "￥", SingletonBase<PlayerData>.Instance.GetMonthCardGiftCost().ToString() );
	}
	
	void CloseOnClick()
	{
		AudioManager.Instance.PlaySound(SoundName.Click, 1f);
		UIManager.Instance.Hide( UIBoxType.MonthCardDetailDialog );
	}
}
