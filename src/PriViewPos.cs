/*
 * Integer rectangle of x, y, width and height; the constructors that take no size default it to
 * 143 by 174.
 */
using UnityEngine;

public class PriViewPos {
	public int m_x, m_y, m_width, m_height;
	
	public PriViewPos(){
		m_x = 0;
		m_y = 0;
		m_width = 143;
		m_height = 174;
	}
	
	public PriViewPos(int _x, int _y){
		m_x = _x;
		m_y = _y;
		m_width = 143;
		m_height = 174;
	}
	
	public PriViewPos(int _x, int _y, int _width, int _height){
		m_x = _x;
		m_y = _y;
		m_width = _width;
		m_height = _height;
	}
}
