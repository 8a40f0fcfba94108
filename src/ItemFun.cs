/*
 * Holds the paintable parts of one picture, indexed by list position, and loads, changes, saves
 * and clears their colours through PlayerPrefs.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemFun : MonoBehaviour 
{
	public List<GameObject> ml_partItem = new List<GameObject>();
	private Dictionary<int, tk2dSprite> md_partItem = new Dictionary<int, tk2dSprite>();
	
	void Start()
	{
		//создание словарей
		for(int i = 0; i < ml_partItem.Count; i++)
		{
			// Each part receives its list index as its id, which is the value Update records and
			// undo uses.
			md_partItem.Add(i ,ml_partItem[i].GetComponent<ItemPart>().f_SetData(i));
		}
		LoadColor();
	}
	
	private void LoadColor()
	{
		string ls_tmpSave = string.Empty;
		string[] ls_tmpColor;
		foreach(KeyValuePair<int, tk2dSprite> lkv in md_partItem)
		{
			// Keys are the object name plus the part index, e.g. "children_9_3", with the value
			// stored as "r_g_b"; alpha is always set to 1.
			ls_tmpSave = this.name + "_" + lkv.Key;
			if(PlayerPrefs.HasKey(ls_tmpSave))
			{
				ls_tmpColor = PlayerPrefs.GetString(ls_tmpSave).Split('_');
				lkv.Value.color = new Color(float.Parse(ls_tmpColor[0]), float.Parse(ls_tmpColor[1]), float.Parse(ls_tmpColor[2]), 1f);
			}
		}
	}
	
	/// <summary>
	/// Returns the colour being replaced so the caller can undo.
	/// </summary>
	public Color f_ColorChange(int _idPart, Color _color)
	{
		Color lc_colorCur = md_partItem[_idPart].color;
		md_partItem[_idPart].color = _color;
		return lc_colorCur;
	}
	
	public void f_SaveImage()
	{
		foreach(KeyValuePair<int, tk2dSprite> lkv in md_partItem)
		{
			PlayerPrefs.SetString(this.name + "_" + lkv.Key, lkv.Value.color.r + "_" + lkv.Value.color.g + "_" + lkv.Value.color.b);
		}
	}
	
	public void f_ClearAll()
	{
		foreach(KeyValuePair<int, tk2dSprite> lkv in md_partItem)
		{
			// Only the sprites change here; PlayerPrefs keeps the old colours until f_SaveImage
			// runs.
			lkv.Value.color = new Color(0.996f, 0.996f, 0.996f, 1f);
		}
	}
}
