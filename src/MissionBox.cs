/*
 * Builds a mission panel with an achievement list and a daily list, both filled from pooled item
 * prefabs stacked 65 units apart, and lights a tip sprite on each tab while any item there is
 * ready to claim. Init subscribes to the GameData change events, spawns the items, sorts the
 * achievements, computes both claim counts and wires the two tabs. Later change events re-init one
 * item and recount it. The counts are read through CheckAchievementCount and CheckDailyCount, and
 * each recount also calls HomeBox.SetTipState. ChangeTab switches which scroll area is active.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using PathologicalGames;

public class MissionBox : UIBoxBase
{
	/// <summary>
	/// Assigned in Init, so it is null until Init has run.
	/// </summary>
	public static MissionBox Instance;
	
	public GameObject achievementTipSprite;
	public GameObject dailyTipSprite;
	
	public Transform tabContainer;
	public Transform achievementItemContainer;
	public Transform dailyItemContainer;
	
	public tk2dUIScrollableArea achievementScrollArea;
	public tk2dUIScrollableArea dailyScrollArea;
	
	PathologicalGames.SpawnPool itemPool;
	
	/// <summary>
	/// Kept in spawn order, so the index passed to AchievementChange still matches the idList
	/// position after the sorted copy is reordered.
	/// </summary>
	List<AchievementItem> achievementItemList;
	/// <summary>
	/// Holds the same item objects as achievementItemList, reordered by CompareAchievementItem;
	/// this order drives the on-screen rows and the claim count.
	/// </summary>
	List<AchievementItem> sortAchievementItemList;
	
	List<DailyItem> dailyItemList;
	
	Dictionary<MissionContentType, TabItem> typeDict = new Dictionary<MissionContentType, TabItem>();
	
	MissionContentType curMissionContentType;
	public MissionContentType CurMissionContentType
	{
		get { return this.curMissionContentType; }
		set
		{
			// The guard stops a repeated press on the active tab from switching it off and on
			// again. Both keys must already be in typeDict, which Init fills.
			if ( this.curMissionContentType != value )
			{
				this.typeDict[this.curMissionContentType].SetTabState( false );
				this.curMissionContentType = value;
				this.typeDict[this.curMissionContentType].SetTabState( true );
			}
		}
	}
	
	int getAchievementCount;
	
	int getDailyCount;
	
	public override void Init()
	{
		base.Init();
		Instance = this;
		GameData.Instance.AchievementChangeEvent += this.AchievementChange;
		GameData.Instance.DailyChangeEvent += this.DailyChange;
		
		this.achievementItemList = new List<AchievementItem>();
		this.sortAchievementItemList = new List<AchievementItem>();
		this.dailyItemList = new List<DailyItem>();
		
		itemPool = PathologicalGames.PoolManager.Pools["UIItemPool"];
		
		this.InitData();
		this.SortAchievementItem();
		this.GetAchievementCount();
		this.GetDailyCount();
		
		// Looks up tabs for enum values 0 and 1 as children named "<value>TabItem"; Find returns
		// null for a missing child, so the GetComponent call then throws.
		for ( int index = 0; index < 2; ++index )
		{
			MissionContentType type = (MissionContentType)index;
			TabItem item = this.tabContainer.Find( type.ToString() + "TabItem" ).GetComponent<TabItem>();
			item.SetTabIndex( index, this );
			item.SetTabState( false );
			
			this.typeDict.Add( type, item );
		}
		
		// The field is set directly because the setter would first switch off the previous tab;
		// every tab was already set off in the loop above.
		this.curMissionContentType = MissionContentType.Daily;
		this.typeDict[this.curMissionContentType].SetTabState( true );
	}
	
	void InitData()
	{
		DailyCheckManager.Instance.Init();
		AchievementCheckManager.Instance.Init();
		
		int[] idList = PlayerData.Instance.GetAchievementCurrentId();
		
		Transform itemT;
		AchievementItem item;
		
		int length = idList.Length;
		for ( int index = 0; index < length; ++index )
		{
			itemT = this.itemPool.Spawn( "AchievementItem" );
			item = itemT.GetComponent<AchievementItem>();
			item.SetId( idList[index] );
			item.Init( index );
			itemT.parent = this.achievementItemContainer;
			// Rows step down 65 units from y = 130: index 0 sits at 130, index 2 at 0 and index 4
			// at -130.
			itemT.localPosition = new Vector3( 0, 130 - 65 * index , 0 );
			this.achievementItemList.Add( item );
			this.sortAchievementItemList.Add( item );
		}
		
		// With 65 units per row and a 325-unit window, five rows show at once; 8 items give a
		// content length of 520.
		this.achievementScrollArea.ContentLength = 65 * length;
		this.achievementScrollArea.VisibleAreaLength = 325;
		
		// Uses one fewer than the row count reported by DailyData.
		length = DailyData.Instance.GetDataRow() - 1;
		
		DailyItem dailyItem;
		for ( int index = 0; index < length; ++index )
		{
			itemT = this.itemPool.Spawn( "DailyItem" );
			dailyItem = itemT.GetComponent<DailyItem>();
			dailyItem.Init( index );
			itemT.parent = this.dailyItemContainer;
			itemT.localPosition = new Vector3( 0, 130 - 65 * index , 0 );
			this.dailyItemList.Add( dailyItem );
		}
		
		this.dailyScrollArea.ContentLength = 65 * length;
		this.dailyScrollArea.VisibleAreaLength = 325;
	}
	
	int CompareAchievementItem(AchievementItem x, AchievementItem y)
	{
		// Orders by claim state, then level, then id, all ascending. The nested branches only fall
		// through to the next key when the previous key ties.
		int compareNum = x.getState.CompareTo( y.getState );
		if ( compareNum == 0 )
		{
			compareNum = x.level.CompareTo( y.level );
			if ( compareNum == 0 )
			{
				compareNum = x.id.CompareTo( y.id );
				return compareNum;
			}
			else
			{
		    	return compareNum;
			}
		}
		else
		{
		    return compareNum;
		}
	}
	
	public int CheckAchievementCount()
	{
		return this.getAchievementCount;
	}
	
	void GetAchievementCount()
	{
		// Counts only the run of NowGet items at the front of the sorted list and stops at the
		// first other state, so it must run after SortAchievementItem.
		this.getAchievementCount = 0;
		for ( int index = 0; index < this.sortAchievementItemList.Count; ++index )
		{
			if ( this.sortAchievementItemList[index].getState == GetState.NowGet )
				this.getAchievementCount++;
			else
				break;
		}
		
		this.achievementTipSprite.SetActive( this.getAchievementCount > 0 );
		
		// Runs after the tip sprite is updated, so the home box is notified of the new count.
		HomeBox.Instance.SetTipState();
	}
	
	void AchievementChange( int index )
	{
		// Re-reads the changed item before sorting, because its new state or level can move it to
		// a different row.
		this.achievementItemList[index].Init( index );
		this.SortAchievementItem();
		this.GetAchievementCount();
	}
	
	void SortAchievementItem()
	{
		this.sortAchievementItemList.Sort( this.CompareAchievementItem );
		for ( int index = 0; index < this.sortAchievementItemList.Count; ++index )
		{
			// Positions are rewritten with the same 65-unit row formula used at spawn, so the
			// visual order follows the sorted list.
			this.sortAchievementItemList[index].transform.localPosition = new Vector3( 0, 130 - 65 * index , 0 );
		}
	}
	
	public int CheckDailyCount()
	{
		return this.getDailyCount;
	}
	
	void GetDailyCount()
	{
		// Every daily item is checked, not just a leading run, because the daily list is never
		// sorted.
		this.getDailyCount = 0;
		for ( int index = 0; index < this.dailyItemList.Count; ++index )
		{
			if ( this.dailyItemList[index].getState == GetState.NowGet )
				this.getDailyCount++;
		}
		
		this.dailyTipSprite.SetActive( this.getDailyCount > 0 );
		
		HomeBox.Instance.SetTipState();
	}
	
	void DailyChange( int index )
	{
		this.dailyItemList[index].Init( index );
		this.GetDailyCount();
	}
	
	public override void Show ()
	{
		base.Show ();
	}
	
	public override void Hide()
	{
		base.Hide();
	}

	public override void CurrentFocusPanel()
	{
		base.CurrentFocusPanel();
	}

	public override void Back()
	{
		base.Back();
	}

	public override void ChangeTab( int tabIndex )
	{
		base.ChangeTab( tabIndex );
		// The setter flips the tab highlight first; then exactly one scroll area is left active
		// for the chosen type.
		this.CurMissionContentType = (MissionContentType)tabIndex;
		this.achievementScrollArea.gameObject.SetActive( this.CurMissionContentType == MissionContentType.Achievement );
		this.dailyScrollArea.gameObject.SetActive( this.CurMissionContentType == MissionContentType.Daily );
	}
}
