/*
 * Holds four float margins (top, down, left and right), all zero until f_SetBorder or the s_
 * properties assign them; the properties read and write the same fields with no checks.
 */
using UnityEngine;

public class Border {
	private float m_top, m_down, m_left, m_right;

	public Border(){
		m_top = 0;
		m_down = 0;
		m_left = 0;
		m_right = 0;
	}

	public void f_SetBorder(float _top, float _down, float _left, float _right){
		m_top = _top;
		m_down = _down;
		m_left = _left;
		m_right = _right;
	}

	public float s_top{
		get{return m_top;}
		set{m_top = value;}
	}

	public float s_down{
		get{return m_down;}
		set{m_down = value;}
	}

	public float s_left{
		get{return m_left;}
		set{m_left = value;}
	}

	public float s_right{
		get{return m_right;}
		set{m_right = value;}
	}
}
