/*
 * Shows the player's props as a six-column grid of pooled items, one per PropType from 3 to 28
 * with a positive count. PlayerData events keep it current: a count change creates, updates or
 * removes one item, and an equip change re-marks the equipped prop. Every change that can move an
 * item re-sorts the list and rewrites grid positions. SortOnClick cycles through three sort
 * orders.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using PathologicalGames;

public class PropBox : UIPackageBase
{
	public Transform itemContainer;
	public tk2dUIScrollableArea scrollArea;
	
	PathologicalGames.SpawnPool itemPool;
	
	/// <summary>
	/// Keyed by PropType, while each item stores its prop id, which is one higher.
	/// </summary>
	Dictionary<PropType,PropItem> propItemDict = new Dictionary<PropType, PropItem>();
	List<PropItem> propItemList = new List<PropItem>();
	
	SortType sortType;
	
	public override void Init()
	{
		base.Init();
		
		this.itemPool = PathologicalGames.PoolManager.Pools["UIItemPool"];
		
		// Only PropType values 3 through 28 are scanned; types with a zero count get no item.
		for ( int index = 3, length = 28; index <= length; ++index )
		{
			int count = PlayerData.Instance.GetPropCount( (PropType)index );
			if ( count > 0 )
			{
				Transform propItemT = this.itemPool.Spawn( "PropItem" );
				propItemT.parent = this.itemContainer;
				PropItem propItem = propItemT.GetComponent<PropItem>();
				propItem.Init( index + 1, count );
				this.propItemDict.Add( (PropType)index, propItem );
				this.propItemList.Add( propItem );
			}
		}
		
		// Same row formula as the amulet grid: 13 props need (12 / 6) + 1 = 3 rows, so 390.
		this.scrollArea.ContentLength = 130 * ( ( this.propItemList.Count - 1 ) / 6 + 1 );
		this.scrollArea.VisibleAreaLength = 230;
		this.sortType = SortType.PropQuality;
		this.SortPropItem();
		
		PlayerData.Instance.PropChangeEvent += this.PropCountChange;
		PlayerData.Instance.PropEquipStateChangeEvent += this.PropEquipStateChange;
	}
	
	void CreatePropItem( PropType propType, int count )
	{
		int propId = (int)propType + 1;
		
		Transform propItemT = this.itemPool.Spawn( "PropItem" );
		propItemT.parent = this.itemContainer;
		PropItem propItem = propItemT.GetComponent<PropItem>();
		propItem.Init( propId, count );
		this.propItemDict.Add( propType, propItem );
		this.propItemList.Add( propItem );
		
		// Content length is recalculated before sorting so the scroll area covers the added row.
		this.scrollArea.ContentLength = 130 * ( ( this.propItemList.Count - 1 ) / 6 + 1 );
		this.scrollArea.VisibleAreaLength = 230;
		
		this.SortPropItem();
	}

	void PropCountChange( PropType propType, int count )
	{
		int typeId = (int)propType;
		
		// Types above 28 are ignored, matching the upper bound of the Init scan.
		if ( typeId > 16 + 12 )
			return;
		
		//判断该数据是否存在，若不存在，则创建一个新的Item对象
		if ( !this.propItemDict.ContainsKey( propType ) )
		{
			this.CreatePropItem( propType, count );
			return;
		}
		
		PropItem propItem = this.propItemDict[propType];
		
		if( count > 0 )
		{
			propItem.SetPropCount( count );
			// Only the count order depends on the count, so the other orders skip the re-sort.
			if ( this.sortType == SortType.PropCount )
			{
				this.SortPropItem();
			}
		}
		else
		{
			// A zero or negative count removes the item from both collections and returns it to
			// the pool, then the grid is shrunk and repacked.
			this.propItemDict.Remove( propType );
			this.propItemList.Remove( propItem );
			this.itemPool.Despawn( propItem.transform );
			this.scrollArea.ContentLength = 130 * ( ( this.propItemList.Count - 1 ) / 6 + 1 );
			this.scrollArea.VisibleAreaLength = 230;
			this.SortPropItem();
		}
	}
	
	void PropEquipStateChange( string propIdStr )
	{
		// The id string is parsed and shifted down by one to a PropType; an item for that type
		// must already be in propItemDict.
		int propId = int.Parse( propIdStr );
		PropType propType = (PropType)(propId - 1);
		for ( int index = 0; index < this.propItemList.Count; ++index )
		{
			this.propItemList[index].SetPropEquipState( false );
		}
		this.propItemDict[propType].SetPropEquipState( true );
		this.SortPropItem();
	}
	
	int ComparePropItem( PropItem x, PropItem y )
	{
		int compareNum = 1;
		
		//根据级别排序
		switch ( this.sortType )
		{
		case SortType.PropQuality:
			// In every order equipped items come first, through the swapped arguments.
			compareNum = y.isHaveEquip.CompareTo( x.isHaveEquip );
			if ( compareNum == 0 )
				compareNum = x.propQuality.CompareTo( y.propQuality );
			if ( compareNum == 0 )
				compareNum = x.propId.CompareTo( y.propId );
			break;
		case SortType.PropCount:
			compareNum = y.isHaveEquip.CompareTo( x.isHaveEquip );
			if ( compareNum == 0 )
				compareNum = y.propCount.CompareTo( x.propCount );
			if ( compareNum == 0 )
				return x.propId.CompareTo( y.propId );
			break;
		case SortType.PropType:
			compareNum = y.isHaveEquip.CompareTo( x.isHaveEquip );
			if ( compareNum == 0 )
				compareNum = x.propId.CompareTo( y.propId );
			break;
		}
		
		return compareNum;
	}
	
	void SortPropItem()
	{
		this.propItemList.Sort( this.ComparePropItem );
		
		for ( int index = 0; index < this.propItemList.Count; ++index )
		{
			Transform propItemT = this.propItemList[index].transform;
			int x = index % 6;
			int y = index / 6;
			propItemT.localPosition = new Vector3( -270 + 105 * x, 53 - 130 * y, 0 );
		}
	}
	
	void SortOnClick()
	{
		// Cycles through sort values 0, 1 and 2 by integer value, wrapping to 0 after 2.
		this.sortType = (SortType)((int)this.sortType + 1);
		if( (int)this.sortType > 2 )
			this.sortType = 0;
		AudioManager.Instance.PlaySound(SoundName.Click, 1f);
		this.SortPropItem();
	}
}
