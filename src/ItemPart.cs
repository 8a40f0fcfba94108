/*
 * Marks a paintable part; ItemFun assigns its id and takes its sprite.
 */
using UnityEngine;

public class ItemPart : MonoBehaviour 
{
	[HideInInspector]
	public int m_id;
	
	public tk2dSprite f_SetData(int _id)
	{
		m_id = _id;
		return GetComponent<tk2dSprite>();
	}
}
