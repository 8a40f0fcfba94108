/*
 * Shows a grid of numbered preview sprites for one item type and opens the chosen picture in
 * CoreView. It sets the game status to preview whenever the grid is filled, and asks CoreView to
 * save the atlas on back.
 */
using UnityEngine;
using System.Collections.Generic;

public class PriView : MonoBehaviour 
{
	public GameObject _obj_priView;
	public tk2dSpriteCollection m_priViewCol_Children;
	public List<tk2dSprite> _ml_priView = new List<tk2dSprite>();
	[HideInInspector]
	public Enums.ItemType m_itemType;
	
	private Contr_view mc_contView;
	private CoreView mc_coreView;
	
	/// <summary>
	/// Only children is registered in Awake, so any other type fails in SetTexture.
	/// </summary>
	private Dictionary<Enums.ItemType, tk2dSpriteCollection> md_priViewCol = new Dictionary<Enums.ItemType, tk2dSpriteCollection>();
	
	void Awake()
	{
		mc_contView = GetComponent<Contr_view>();
		mc_coreView = GetComponent<CoreView>();
		md_priViewCol.Add(Enums.ItemType.children, m_priViewCol_Children);
	}
	
	public void f_ShowPriView(Enums.ItemType _itemType)
	{
		mc_contView.f_DisplayFolder(false);
		SetTexture(_itemType);
		f_Display(true);
	}
	//after save item
	public void f_ShowPriView()
	{
		SetTexture(m_itemType);
		f_Display(true);
	}
	
	private void f_Display(bool _flag)
	{
		_obj_priView.SetActive(_flag);
	}
	
	private void SetTexture(Enums.ItemType _itemType)
	{
		mc_contView.m_gameStatus = Enums.GameStatus.priView;
		m_itemType = _itemType;
		// Slots use sprite names "1", "2" and so on from that type's collection, so _ml_priView[0]
		// shows "1".
		tk2dSpriteCollectionData lmc_priViewCollection = md_priViewCol[m_itemType].spriteCollection;
		for(int i = 0; i < _ml_priView.Count; i++)
		{
			_ml_priView[i].SetSprite(lmc_priViewCollection, (i + 1).ToString());
		}
	}
	
	public void ClickBack()
	{
		// Writes the current atlas, including any newly saved previews, to PlayerPrefs.
		mc_coreView.f_SaveAtlasCur();
	}
	
	void ClickRectPriView_1(){ClickRect(1);}
	void ClickRectPriView_2(){ClickRect(2);}
	void ClickRectPriView_3(){ClickRect(3);}
	void ClickRectPriView_4(){ClickRect(4);}
	void ClickRectPriView_5(){ClickRect(5);}
	void ClickRectPriView_6(){ClickRect(6);}
	void ClickRectPriView_7(){ClickRect(7);}
	void ClickRectPriView_8(){ClickRect(8);}
	void ClickRectPriView_9(){ClickRect(9);}
	void ClickRectPriView_10(){ClickRect(10);}
	void ClickRectPriView_11(){ClickRect(11);}
	void ClickRectPriView_12(){ClickRect(12);}
	
	/// <summary>
	/// Slot ids are 1-based and go straight to f_Show, which uses them to find both the prefab and
	/// the atlas slot.
	/// </summary>
	private void ClickRect(int _id)
	{
		mc_coreView.f_Show(_id, m_itemType);
		f_Display(false);
	}
}
