/*
 * Hosts the bag panel as five tabs, each paired with a UIPackageBase content box found by name
 * under itemContainer. Init wires and initializes every tab and box, hides them all, then shows
 * the Equip pair. ChangeTab routes through CurPackageContentType, which swaps the visible tab and
 * box and sends an analytics event for some content types.
 */
using UnityEngine;
using System.Collections.Generic;
using PathologicalGames;

public class PackageBox : UIBoxBase
{
	public Transform tabContainer;
	public Transform itemContainer;
	
	PackageContentType curPackageContentType;
	public PackageContentType CurPackageContentType
	{
		get { return this.curPackageContentType; }
		set
		{
			// Only a real change hides the old pair and shows the new one, so pressing the active
			// tab sends no event.
			if ( this.curPackageContentType != value )
			{
				this.typeDict[this.curPackageContentType].SetTabState( false );
				this.itemDict[this.curPackageContentType].SetActive( false );
				this.curPackageContentType = value;
				this.typeDict[this.curPackageContentType].SetTabState( true );
				this.itemDict[this.curPackageContentType].SetActive( true );
				// Only Gun, Prop, Part and Material send an event with the current level; other
				// types, such as Equip, send nothing.
				switch ( this.curPackageContentType )
				{
				case PackageContentType.Gun:
					CollectInfoEvent.SendEvent( CollectInfoEventType.Ui_Bag_Weapon, new string[] { "Level", PlayerData.Instance.GetCurrentLevelId().ToString() } );
					break;
				case PackageContentType.Prop:
					CollectInfoEvent.SendEvent( CollectInfoEventType.Ui_Bag_Prop, new string[] { "Level", PlayerData.Instance.GetCurrentLevelId().ToString() } );
					break;
				case PackageContentType.Part:
					CollectInfoEvent.SendEvent( CollectInfoEventType.Ui_Bag_Parts, new string[] { "Level", PlayerData.Instance.GetCurrentLevelId().ToString() } );
					break;
				case PackageContentType.Material:
					CollectInfoEvent.SendEvent( CollectInfoEventType.Ui_Bag_Stuff, new string[] { "Level", PlayerData.Instance.GetCurrentLevelId().ToString() } );
					break;
				}
			}
		}
	}
	
	Dictionary<PackageContentType, GameObject> itemDict = new Dictionary<PackageContentType, GameObject>();
	Dictionary<PackageContentType, TabItem> typeDict = new Dictionary<PackageContentType, TabItem>();
	
	public override void Init()
	{
		base.Init();
		
		// Indices 0 to 4 are cast to PackageContentType; each needs children named "<type>TabItem"
		// and "<type>Box".
		for ( int index = 0; index < 5; ++index )
		{
			PackageContentType type = (PackageContentType)index;
			TabItem item = this.tabContainer.Find( type.ToString() + "TabItem" ).GetComponent<TabItem>();
			item.SetTabIndex( index, this );
			item.SetTabState( false );
			
			this.typeDict.Add( type, item );
			
			Transform contentT = this.itemContainer.Find( type.ToString() + "Box" );
			UIPackageBase content = contentT.GetComponent<UIPackageBase>();
			// Each content box is initialized and given this panel before being hidden, so its
			// setup runs even if its tab is never opened.
			content.Init();
			content.SetData( this );
			contentT.gameObject.SetActive( false );
			
			this.itemDict.Add( type, contentT.gameObject );
		}
		
		// Assigning the field directly skips the setter, so the first Equip display sends no
		// analytics event.
		this.curPackageContentType = PackageContentType.Equip;
		this.typeDict[this.curPackageContentType].SetTabState( true );
		this.itemDict[this.curPackageContentType].SetActive( true );
	}
	
	public override void Show()
	{
		base.Show();
	}
	
	public override void Back()
	{
		base.Back();
	}
	
	public override void Hide()
	{
		base.Hide();
	}

	public override void CurrentFocusPanel()
	{
		base.CurrentFocusPanel();
	}

	public override void LossFocus()
	{
		base.LossFocus();
	}

	public override void ChangeTab( int tabIndex )
	{
		base.ChangeTab( tabIndex );
		PackageContentType type = (PackageContentType)tabIndex;
		this.CurPackageContentType = type;
	}
}
