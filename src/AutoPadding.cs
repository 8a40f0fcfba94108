/*
 * Pins the object's world position to one screen edge, once on Start and once more on the frame
 * after m_autoMovePosition is set true. Update clears the flag after that one run. The edge comes
 * from the main camera's screen corners converted to world space.
 */
using UnityEngine;

public class AutoPadding : MonoBehaviour {
	public bool m_autoMovePosition;
	public enum Position
	{
		none,
		left,
		right,
		top,
		down
	}
	public Position m_position;
	private Transform m_trans;

	// Use this for initialization
	void Start () {
		m_trans = transform;
		AutoPosition();
	}

	/// <summary>
	/// Only the axis of the chosen edge changes, and Position.none matches no branch, so it leaves
	/// the object where it is. For example, top keeps x and z and sets y to the world y of the
	/// screen's top edge.
	/// </summary>
	private void AutoPosition(){
		Vector3 u_viewPortMin = Camera.main.ScreenToWorldPoint (new Vector3 (0, 0, 0));
		Vector3 u_viewPortMax = Camera.main.ScreenToWorldPoint (new Vector3 (Screen.width, Screen.height, 0));
		
		if(m_position == Position.top){
			m_trans.position = new Vector3(m_trans.position.x, u_viewPortMax.y, m_trans.position.z);
		}else if(m_position == Position.right){
			m_trans.position = new Vector3(u_viewPortMax.x, m_trans.position.y, m_trans.position.z);
		}else if(m_position == Position.down){
			m_trans.position = new Vector3(m_trans.position.x, u_viewPortMin.y, m_trans.position.z);
		}else if(m_position == Position.left){
			m_trans.position = new Vector3(u_viewPortMin.x, m_trans.position.y, m_trans.position.z);
		}
	}

	// Update is called once per frame
	void Update () {
		if(m_autoMovePosition){
			AutoPosition();
			m_autoMovePosition = false;
		}
	}
}
