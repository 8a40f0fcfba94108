/*
 * Groups the enums for screen state, picture category and interface language.
 */
using UnityEngine;

public class Enums  
{
	public enum GameStatus
	{
		folder,
		priView,
		game,
	}
	
	public enum ItemType
	{
		flowers,
		children,
		monstru,
		fish
	}
	
	public enum LangType
	{
		ru,
		en,
		ua
	}
}
