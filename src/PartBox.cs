/*
 * Shows the player's amulets as a six-column grid of pooled items and supports a sell mode. Init
 * builds items from PlayerData and subscribes to three PlayerData events: a list change despawns
 * and rebuilds everything, an equip change re-marks the equipped item and re-sorts, and an edit
 * change adjusts the selected count that drives the Sure and Empty buttons. In sell mode,
 * SureOnClick totals the selected items' coin value and opens SellDetailDialog, which can call
 * back into SellAmulet with the stored ids.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using PathologicalGames;
public class PartBox : UIPackageBase
{
	public Transform itemContainer;
	public tk2dUIScrollableArea scrollArea;
	
	public GameObject BtnSell;
	public GameObject BtnSure;
	public GameObject BtnCancel;
	public GameObject BtnEmpty;
	
	PathologicalGames.SpawnPool itemPool;
	
	/// <summary>
	/// Maps an amulet's id to its item so event handlers can find it; amuletItemList holds the same
	/// items in display order.
	/// </summary>
	Dictionary<int,AmuletItem>	amuletItemDict	= new Dictionary<int, AmuletItem>();	
	List<AmuletItem>			amuletItemList	= new List<AmuletItem>();
	/// <summary>
	/// Ids gathered by the last SureOnClick; SellAmulet sends this list, so it must follow a Sure
	/// press.
	/// </summary>
	List<int> amuletIdList = new List<int>();
	
	SortType sortType;
	
	/// <summary>
	/// Running total of selections in sell mode, reset to zero on return to Normal.
	/// </summary>
	int selectedCount;
	
	public override void Init()
	{
		base.Init();
		
		this.itemPool = PathologicalGames.PoolManager.Pools["UIItemPool"];
		
		List<Amulet> amuletList = PlayerData.Instance.GetAmulet();
		this.InitData( amuletList );
		
		PlayerData.Instance.AmuletListStateChangeEvent += this.AmuletListStateChange;
		PlayerData.Instance.AmuletEquipStateChangeEvent += this.AmuletEquipStateChange;
		PlayerData.Instance.AmuletEditStateChangeEvent += this.AmuletEditStateChange;
	}
	
	void InitData( List<Amulet> amuletList )
	{
		// A null list returns early and leaves the current items in place.
		if ( amuletList == null ) return;
			
		
		this.amuletItemDict.Clear();
		this.amuletItemList.Clear();
		
		for ( int index = 0; index < amuletList.Count; ++index )
		{
			Transform amuletItemT = this.itemPool.Spawn( "AmuletItem" );
			amuletItemT.parent = this.itemContainer;
			AmuletItem amuletItem = amuletItemT.GetComponent<AmuletItem>();
			amuletItem.Init( amuletList[index] );
			// Amulet ids must be unique, or Add throws on the duplicate key.
			this.amuletItemDict.Add( amuletList[index].id, amuletItem );
			this.amuletItemList.Add( amuletItem );
		}
		
		// Rows of six at 130 units each: 7 amulets give (6 / 6) + 1 = 2 rows, so 260. An empty
		// list gives (-1 / 6) + 1 = 1 row, because integer division truncates toward zero.
		this.scrollArea.ContentLength = 130 * ( ( amuletList.Count - 1 ) / 6 + 1 );
		this.scrollArea.VisibleAreaLength = 230;
		this.sortType = SortType.PropQuality;
		this.SortPropItem();
		
		// Every rebuild returns the panel to Normal mode, clearing any selection in progress.
		this.SetAmuletSellType( AmuletSellType.Normal );
	}
	
	void AmuletListStateChange( List<Amulet> amuletList )
	{
		for ( int index = 0; index < this.amuletItemList.Count; ++index )
		{
			// Items go back to the pool before InitData clears the list, so no spawned item is
			// lost.
			this.itemPool.Despawn( this.amuletItemList[index].transform );
		}
		this.InitData( amuletList );
	}
	
	void AmuletEquipStateChange( Amulet amuletStruct )
	{
		for ( int index = 0; index < this.amuletItemList.Count; ++index )
		{
			// All items are cleared first so only one item is marked equipped afterward.
			this.amuletItemList[index].SetAmuletEquipState( false );
		}
		// Null when the amulet was unequipped.
		if ( amuletStruct != null )
		{
			this.amuletItemDict[amuletStruct.id].SetAmuletEquipState( true );
		}
		// Re-sorted because equipped items go to the front.
		this.SortPropItem();
	}
	
	void AmuletEditStateChange( int editCount )
	{
		// editCount is a delta added to the running total.
		this.selectedCount += editCount;
		if ( this.selectedCount > 0 )
		{
			this.BtnSure.SetActive( true );
			this.BtnEmpty.SetActive( false );
		}
		else
		{
			this.BtnSure.SetActive( false );
			this.BtnEmpty.SetActive( true );
		}
	}
	
	void SetAmuletSellType( AmuletSellType sellType )
	{
		// Normal mode shows only Sell; Sell mode starts with Empty and Cancel until something is
		// selected.
		if ( sellType == AmuletSellType.Normal )
		{
			this.selectedCount = 0;
			this.BtnSell.SetActive( true );
			this.BtnSure.SetActive( false );
			this.BtnEmpty.SetActive( false );
			this.BtnCancel.SetActive( false );
		}
		else
		{
			this.BtnSell.SetActive( false );
			this.BtnSure.SetActive( false );
			this.BtnEmpty.SetActive( true );
			this.BtnCancel.SetActive( true );
		}
		
		for ( int index = 0; index < this.amuletItemList.Count; ++index )
		{
			this.amuletItemList[index].SetAmuletSellType( sellType );
			this.amuletItemList[index].SetAmuletSelectedState( false );
			// Each item's selection is cleared on every mode change, matching the reset of
			// selectedCount.
			this.amuletItemList[index].SetAmuletEditState( sellType == AmuletSellType.Sell );
		}
	}
	
	int ComparePropItem( AmuletItem x, AmuletItem y )
	{
		int compareNum = 1;
		
		//根据级别排序
		switch ( this.sortType )
		{
		case SortType.PropQuality:
			// Arguments are swapped so equipped items (true) sort before unequipped ones; then
			// quality and id sort ascending.
			compareNum = y.isHaveEquip.CompareTo( x.isHaveEquip );
			if ( compareNum == 0 )
				compareNum = x.amuletQuality.CompareTo( y.amuletQuality );
			if ( compareNum == 0 )
				compareNum = x.amuletId.CompareTo( y.amuletId );
			break;
		case SortType.PropType:
			compareNum = y.isHaveEquip.CompareTo( x.isHaveEquip );
			if ( compareNum == 0 )
				compareNum = x.amuletId.CompareTo( y.amuletId );
			break;
		}
		
		// Any sort type without a case here returns 1 for every pair.
		return compareNum;
	}
	
	void SortPropItem()
	{
		this.amuletItemList.Sort( this.ComparePropItem );
		
		for ( int index = 0; index < this.amuletItemList.Count; ++index )
		{
			Transform itemT = this.amuletItemList[index].transform;
			int x = index % 6;
			int y = index / 6;
			// Six columns 105 units apart from x = -270 and rows 130 apart from y = 53; index 7
			// lands at column 1, row 1, which is (-165, -77).
			itemT.localPosition = new Vector3( -270 + 105 * x, 53 - 130 * y, 0 );
		}
	}
	
	void SortOnClick()
	{
		AudioManager.Instance.PlaySound(SoundName.Click, 1f);
		
		// Toggles between only the two sort types this box compares.
		if ( this.sortType == SortType.PropQuality )
			this.sortType = SortType.PropType;
		else
			this.sortType = SortType.PropQuality;
		
		this.SortPropItem();
	}
	
	void SellOnClick()
	{
		AudioManager.Instance.PlaySound(SoundName.Click, 1f);
		this.SetAmuletSellType( AmuletSellType.Sell );
	}
	
	public void SellAmulet()
	{
		PlayerData.Instance.ReduceAmuletList(amuletIdList);
	}
	
	void SureOnClick()
	{
		AudioManager.Instance.PlaySound(SoundName.Click, 1f);
		//出售
		int coinCount = 0;
		int count = 0;
		this.amuletIdList.Clear();
		// Scans display order and collects each selected amulet's id and coin value.
		for ( int index = 0; index < this.amuletItemList.Count; ++index )
		{
			if( this.amuletItemList[index].isHaveSelected )
			{
				count++;
				amuletIdList.Add( this.amuletItemList[index].amuletId );
				// Coins per quality: Normal 50, Rare 200, Epic 1000, Legend 10000; one Rare and
				// two Normal give 300 coins for a count of 3.
				switch ( (PropQualityType)this.amuletItemList[index].amuletQuality )
				{
				case PropQualityType.Normal:
					coinCount += 50;
					break;
				case PropQualityType.Rare:
					coinCount += 200;
					break;
				case PropQualityType.Epic:
					coinCount += 1000;
					break;
				case PropQualityType.Legend:
					coinCount += 10000;
					break;
				}
			}
		}
		SellDetailDialog.Instance.InitData( this, count, coinCount );
		
		UIManager.Instance.Show( UIBoxType.SellDetailDialog );
	}
	
	void CancelOnClick()
	{
		AudioManager.Instance.PlaySound(SoundName.Click, 1f);
		this.SetAmuletSellType( AmuletSellType.Normal );
	}
}
