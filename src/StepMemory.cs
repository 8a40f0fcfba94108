/*
 * Pairs an integer id with a Color, both set in the constructor.
 */
using UnityEngine;

public class StepMemory{
	public int m_id;
	public Color m_color;
	
	public StepMemory(int _id, Color _color){
		m_id = _id;
		m_color = _color;
	}
}
