/*
 * Runs the painting screen. A chosen picture prefab is cloned under _obj_view, the player picks a
 * colour from a seven-by-five palette and taps parts to recolour them. Taps can be undone, and in
 * zoom mode the picture can be dragged within four border markers. Saving stores part colours
 * through ItemFun, renders m_cameraFoto to a texture, shrinks it to 143x174 and writes it into the
 * shared atlas at that picture's slot, then hands control back to PriView. PriView opens a picture
 * with f_Show, and the atlas is persisted and restored through f_SaveAtlasCur and
 * f_SetAtlasIsSaves.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class CoreView : MonoBehaviour 
{
	public GameObject _obj_view;
	/// <summary>
	/// Kept disabled from Awake on, so it only draws when PrintScreen renders it by hand.
	/// </summary>
	public Camera m_cameraFoto;
	public Texture2D m_atlas_Children;
	public List<tk2dSprite> ml_colorCore = new List<tk2dSprite>();
	public List<tk2dSprite> ml_colorSmall = new List<tk2dSprite>();
	public List<GameObject> _ml_ItemsChildren = new List<GameObject>();
	/// <summary>
	/// Size in pixels of one preview slot in the atlas; PrintScreen2 copies exactly this many
	/// pixels.
	/// </summary>
	private const int M_WIDTH = 143;
	private const int M_HEIGHT = 174;

	private Texture2D PreviewScreen;

	/// <summary>
	/// Undo stack: each entry holds a part id and the colour that part had before it was painted.
	/// </summary>
	private List<StepMemory> ml_stepMemory = new List<StepMemory>();
	
	public tk2dSprite _but_Save;
	public tk2dSprite _but_ClearAll;
	public tk2dSprite _but_Clear;
	public tk2dSprite _but_Cancel;
	public tk2dSprite _but_Zoom;
	
	
	private GameObject m_itemSel;
	private int m_selPosCore;
	private int m_selPosSmall;
	private Color m_colorBrush;
	private Ray m_ray;
	private RaycastHit m_hit;
	private ItemFun mc_itemFun;
	private PriView mc_priView;
	private Contr_view mc_contView;
	
	/// <summary>
	/// True while zoomed; only then does holding the button drag the picture.
	/// </summary>
	private bool m_isZoom;
	
	/// <summary>
	/// определяем границы отображения итемов
	/// </summary>
	public GameObject _borderTop;
	public GameObject _borderDown;
	public GameObject _borderLeft;
	public GameObject _borderRight;
	/// <summary>
	/// Clones of the four border markers, parented to the picture so they move and scale with it;
	/// Update compares them with the fixed markers to limit a drag.
	/// </summary>
	private GameObject _borderTopCur;
	private GameObject _borderDownCur;
	private GameObject _borderLeftCur;
	private GameObject _borderRightCur;
	/// <summary>
	/// Per item type, maps the 1-based picture id to the bottom-left pixel of its slot in the
	/// atlas.
	/// </summary>
	private Dictionary<Enums.ItemType, Dictionary<int, PriViewPos>> md_priViewPos = new Dictionary<Enums.ItemType,Dictionary<int, PriViewPos>>();
	private PriViewPos m_priViewPosCur = new PriViewPos();
	
	/// <summary>
	/// Drag state: whether a drag is under way, the pointer position where it began (zero means
	/// none yet), and the picture's local position when the drag started.
	/// </summary>
	private bool mt_isMove;
	private Vector3 mt_InitPos = Vector3.zero;
	private Vector3 mt_InitPosM = Vector3.zero;

	private Texture2D m_printScreen;

	void Awake()
	{
		m_cameraFoto.enabled = false;
		mc_priView = GetComponent<PriView>();
		mc_contView = GetComponent<Contr_view>();
	}

	void Start()
	{
		// m_selPosCore and m_selPosSmall start at 0, so the first palette entry is selected and
		// the brush colour is set before any tap.
		ClickCore(m_selPosCore);
		FillPriViewPos();
	}

	private void FillPriViewPos()
	{
		// Slots sit 147 pixels apart, the 143-pixel width plus a 4-pixel gap, in one row at y 2.
		// The last slot, for picture 3, spans x 1619 to 1761 and y 2 to 175, inside a 2048 by 256
		// atlas. Keys are picture ids and are not in slot order.
		Dictionary<int, PriViewPos> ld_priViewPos = new Dictionary<int, PriViewPos>();
		ld_priViewPos.Add(4, new PriViewPos(2, 2));
		ld_priViewPos.Add(9, new PriViewPos(149, 2));
		ld_priViewPos.Add(5, new PriViewPos(296, 2));
		ld_priViewPos.Add(1, new PriViewPos(443, 2));
		ld_priViewPos.Add(11, new PriViewPos(590, 2));
		ld_priViewPos.Add(7, new PriViewPos(737, 2));
		ld_priViewPos.Add(12, new PriViewPos(884, 2));
		ld_priViewPos.Add(6, new PriViewPos(1031, 2));
		ld_priViewPos.Add(10, new PriViewPos(1178, 2));
		ld_priViewPos.Add(2, new PriViewPos(1325, 2));
		ld_priViewPos.Add(8, new PriViewPos(1472, 2));
		ld_priViewPos.Add(3, new PriViewPos(1619, 2));
		md_priViewPos.Add(Enums.ItemType.children, ld_priViewPos);
	}
	
	void Update()
	{
		// A release ends a tap or a drag; a press and a hold only matter in zoom mode.
		if(Input.GetMouseButtonUp(0))
		{
			// A release that did not turn into a drag counts as a tap, in zoom mode too.
			if(mt_isMove == false)
			{
				m_ray = Camera.main.ScreenPointToRay(Input.mousePosition);
				if(Physics.Raycast(m_ray, out m_hit, 25f))
				{
					if(m_hit.collider.tag == "item")
					{
						// f_ColorChange paints the part and returns its previous colour, which is
						// pushed for ClickBut_Cancel.
						ml_stepMemory.Add(new StepMemory(m_hit.collider.GetComponent<ItemPart>().m_id, mc_itemFun.f_ColorChange(m_hit.collider.GetComponent<ItemPart>().m_id, m_colorBrush)));
						ChangeStepMemory();
					}
				}
			}
			// Reset here so the next press starts a fresh tap-or-drag decision.
			mt_isMove = false;
			mt_InitPos = Vector3.zero;
		}
		else if(Input.GetMouseButtonDown(0)){
			if(m_isZoom == true)
			{
				m_ray = Camera.main.ScreenPointToRay(Input.mousePosition);
				if(Physics.Raycast(m_ray, out m_hit, 25f))
				{
					if(m_hit.collider.tag == "item")
					{
						mt_InitPos = Input.mousePosition;
					}
				}
			}
		}
		else if(Input.GetMouseButton(0)){
			if(m_isZoom == true)
			{
				m_ray = Camera.main.ScreenPointToRay(Input.mousePosition);
				if(Physics.Raycast(m_ray, out m_hit, 25f))
				{
					if(m_hit.collider.tag == "item")
					{
						// A press that began off the picture starts the drag where it reaches it.
						if(mt_InitPos == Vector3.zero) mt_InitPos = Input.mousePosition;
						// Movement under 10 pixels still counts as a tap; beyond it the drag
						// starts and the picture's current position becomes the base for offsets.
						if(Vector3.Distance(mt_InitPos, Input.mousePosition) > 10f && mt_isMove == false)
						{
							mt_isMove = true;
							mt_InitPosM = m_itemSel.transform.localPosition;
						}
						if(mt_isMove == true)
						{
							// The offset is always measured from the press point and added to the
							// captured base, so the picture follows the pointer without
							// accumulating per-frame steps.
							Vector3 lt_tmpPos = Camera.main.ScreenToViewportPoint(Input.mousePosition - mt_InitPos);
							lt_tmpPos = new Vector3(lt_tmpPos.x, lt_tmpPos.y, 0f);					
							
							//left
							if(lt_tmpPos.x > 0)
							{
								// Moving right is allowed only while the picture's left border
								// clone is still left of the fixed left marker, and stops once it
								// reaches it; the other three cases mirror this.
								if(_borderLeftCur.transform.position.x < _borderLeft.transform.position.x)
								{
									m_itemSel.transform.localPosition = new Vector3(mt_InitPosM.x + lt_tmpPos.x, m_itemSel.transform.localPosition.y, m_itemSel.transform.localPosition.z);
								}
							}
							//right
							else if(lt_tmpPos.x < 0)
							{
								if(_borderRightCur.transform.position.x > _borderRight.transform.position.x)//border_right
								{
									m_itemSel.transform.localPosition = new Vector3(mt_InitPosM.x + lt_tmpPos.x, m_itemSel.transform.localPosition.y, m_itemSel.transform.localPosition.z);
								}
							}
							
							//down
							if(lt_tmpPos.y > 0)
							{
								// Vertical movement is checked separately from horizontal, so a
								// diagonal drag can stop on one axis and continue on the other.
								if(_borderDownCur.transform.position.y < _borderDown.transform.position.y)
								{
									m_itemSel.transform.localPosition = new Vector3(m_itemSel.transform.localPosition.x, mt_InitPosM.y + lt_tmpPos.y, m_itemSel.transform.localPosition.z);
								}
							}
							//top
							else if(lt_tmpPos.y < 0)
							{
								if(_borderTopCur.transform.position.y > _borderTop.transform.position.y)
								{
									m_itemSel.transform.localPosition = new Vector3(m_itemSel.transform.localPosition.x, mt_InitPosM.y + lt_tmpPos.y, m_itemSel.transform.localPosition.z);
								}
							}
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Opens picture _idItem (1-based, as _ml_ItemsChildren is indexed with _idItem - 1) and resets
	/// zoom. ChangeStepMemory runs before the new picture exists; the undo list is already empty
	/// after the previous save.
	/// </summary>
	public void f_Show(int _idItem, Enums.ItemType _itemType)
	{
		mc_contView.m_gameStatus = Enums.GameStatus.game;
		ChangeStepMemory();
		// _idItem 1 takes list entry 0.
		m_itemSel = Instantiate(_ml_ItemsChildren[_idItem - 1],Vector3.zero, Quaternion.identity) as GameObject;
		// Only children has an entry in md_priViewPos, so any other item type throws here.
		m_priViewPosCur = md_priViewPos[_itemType][_idItem];
		mc_itemFun = m_itemSel.GetComponent<ItemFun>();
		// ItemFun uses this name as the prefix of its PlayerPrefs keys, and its Start runs after
		// this method returns, so loading sees the name, e.g. "children_9".
		m_itemSel.name = _itemType + "_" + _idItem;
		m_itemSel.transform.parent = _obj_view.transform;
		m_itemSel.transform.localPosition += new Vector3(0f, 1f, -1f);
		// Borders are cloned while the picture is at normal scale, so the clones start on the
		// fixed markers and from then on follow the picture.
		AddBorders();
		m_isZoom = false;
		CheckZoom();
		Display(true);
	}
	
	private void AddBorders()
	{
		// Each clone starts at its marker's world position; parenting keeps that position and then
		// carries it with the picture.
		_borderTopCur = Instantiate(_borderTop, _borderTop.transform.position, Quaternion.identity) as GameObject;
		_borderTopCur.transform.parent = m_itemSel.transform;
		_borderDownCur = Instantiate(_borderDown, _borderDown.transform.position, Quaternion.identity) as GameObject;
		_borderDownCur.transform.parent = m_itemSel.transform;
		_borderLeftCur = Instantiate(_borderLeft, _borderLeft.transform.position, Quaternion.identity) as GameObject;
		_borderLeftCur.transform.parent = m_itemSel.transform;
		_borderRightCur = Instantiate(_borderRight, _borderRight.transform.position, Quaternion.identity) as GameObject;
		_borderRightCur.transform.parent = m_itemSel.transform;
	}
	
	private void Display(bool _flag)
	{
		_obj_view.SetActive(_flag);
	}
	
	/// <summary>
	/// Parameterless wrappers for the seven colour families; the 1-based name maps to a 0-based
	/// index.
	/// </summary>
	void ClickColorCore_1(){ClickCore(0);}
	void ClickColorCore_2(){ClickCore(1);}
	void ClickColorCore_3(){ClickCore(2);}
	void ClickColorCore_4(){ClickCore(3);}
	void ClickColorCore_5(){ClickCore(4);}
	void ClickColorCore_6(){ClickCore(5);}
	void ClickColorCore_7(){ClickCore(6);}
	/// <summary>
	/// The same for the five shades within a family.
	/// </summary>
	void ClickColorSmall_1(){ClickSmall(0);}
	void ClickColorSmall_2(){ClickSmall(1);}
	void ClickColorSmall_3(){ClickSmall(2);}
	void ClickColorSmall_4(){ClickSmall(3);}
	void ClickColorSmall_5(){ClickSmall(4);}
	
	/// <summary>
	/// Shows the chosen family's swatch as "cc_" plus its index and every other swatch as "cc_e".
	/// It then reapplies the current shade so the shade row and brush follow the new family.
	/// </summary>
	private void ClickCore(int _idClickCore)
	{
		for(int i = 0; i < ml_colorCore.Count; i++)
		{
			if(i == _idClickCore)
			{
				ml_colorCore[i].SetSprite("cc_" + _idClickCore);
			}
			else
			{
				ml_colorCore[i].SetSprite("cc_e");
			}
		}
		m_selPosCore = _idClickCore;
		ClickSmall(m_selPosSmall);
	}
	
	private void ClickSmall(int _idClickSmall)
	{
		// Shade sprites are named "cs_{family}_{shade}", so family 2 shows "cs_2_0" to "cs_2_4";
		// the selected shade is enlarged to 1.13.
		string ls_tmpName = "cs_" + m_selPosCore + "_";
		for(int i = 0; i < ml_colorSmall.Count; i++)
		{
			ml_colorSmall[i].SetSprite(ls_tmpName + i);
			if(i == _idClickSmall)
			{
				ml_colorSmall[i].scale = new Vector3(1.13f, 1.13f, 1f);
			}
			else
			{
				ml_colorSmall[i].scale = new Vector3(1f, 1f, 1f);
			}
		}
		m_selPosSmall = _idClickSmall;
		SetColorBrush();
	}
	
	/// <summary>
	/// Looks up the brush in a 7 by 5 table by family, then shade; for example, family 3 shade 2
	/// gives (0.004, 0.804, 0.45). Out-of-range indices leave the brush unchanged.
	/// </summary>
	private void SetColorBrush()
	{
		if(m_selPosCore == 0)
		{
			if(m_selPosSmall == 0)
			{
				m_colorBrush = new Color(0.996f, 0.639f, 0.659f, 1f);
			}
			else if(m_selPosSmall == 1)
			{
				m_colorBrush = new Color(0.996f, 0.396f, 0.427f, 1f);
			}
			else if(m_selPosSmall == 2)
			{
				m_colorBrush = new Color(0.996f, 0.267f, 0.09f, 1f);
			}
			else if(m_selPosSmall == 3)
			{
				m_colorBrush = new Color(0.713f, 0f, 0.016f, 1f);
			}
			else if(m_selPosSmall == 4)
			{
				m_colorBrush = new Color(0.525f, 0f, 0.239f, 1f);
			}
		}
		else if(m_selPosCore == 1)
		{
			if(m_selPosSmall == 0)
			{
				m_colorBrush = new Color(0.996f, 0.78f, 0.659f, 1f);
			}
			else if(m_selPosSmall == 1)
			{
				m_colorBrush = new Color(0.996f, 0.627f, 0.42f, 1f);
			}
			else if(m_selPosSmall == 2)
			{
				m_colorBrush = new Color(0.996f, 0.65f, 0.274f, 1f);
			}
			else if(m_selPosSmall == 3)
			{
				m_colorBrush = new Color(0.741f, 0.172f, 0.018f, 1f);
			}
			else if(m_selPosSmall == 4)
			{
				m_colorBrush = new Color(0.49f, 0.157f, 0.004f, 1f);
			}
		}
		else if(m_selPosCore == 2)
		{
			if(m_selPosSmall == 0)
			{
				m_colorBrush = new Color(0.992f, 0.921f, 0.584f, 1f);
			}
			else if(m_selPosSmall == 1)
			{
				m_colorBrush = new Color(0.996f, 0.906f, 0.392f, 1f);
			}
			else if(m_selPosSmall == 2)
			{
				m_colorBrush = new Color(0.996f, 0.996f, 0.231f, 1f);
			}
			else if(m_selPosSmall == 3)
			{
				m_colorBrush = new Color(0.647f, 0.686f, 0.004f, 1f);
			}
			else if(m_selPosSmall == 4)
			{
				m_colorBrush = new Color(0.302f, 0.286f, 0f, 1f);
			}
		}
		else if(m_selPosCore == 3)
		{
			if(m_selPosSmall == 0)
			{
				m_colorBrush = new Color(0.612f, 0.996f, 0.702f, 1f);
			}
			else if(m_selPosSmall == 1)
			{
				m_colorBrush = new Color(0.396f, 0.996f, 0.38f, 1f);
			}
			else if(m_selPosSmall == 2)
			{
				m_colorBrush = new Color(0.004f, 0.804f, 0.45f, 1f);
			}
			else if(m_selPosSmall == 3)
			{
				m_colorBrush = new Color(0f, 0.568f, 0.004f, 1f);
			}
			else if(m_selPosSmall == 4)
			{
				m_colorBrush = new Color(0.004f, 0.404f, 0.247f, 1f);
			}
		}
		else if(m_selPosCore == 4)
		{
			if(m_selPosSmall == 0)
			{
				m_colorBrush = new Color(0.631f, 0.816f, 0.996f, 1f);
			}
			else if(m_selPosSmall == 1)
			{
				m_colorBrush = new Color(0.412f, 0.572f, 0.996f, 1f);
			}
			else if(m_selPosSmall == 2)
			{
				m_colorBrush = new Color(0.267f, 0.27f, 0.996f, 1f);
			}
			else if(m_selPosSmall == 3)
			{
				m_colorBrush = new Color(0f, 0f, 0.686f, 1f);
			}
			else if(m_selPosSmall == 4)
			{
				m_colorBrush = new Color(0.243f, 0f, 0.518f, 1f);
			}
		}
		else if(m_selPosCore == 5)
		{
			if(m_selPosSmall == 0)
			{
				m_colorBrush = new Color(0.957f, 0.674f, 0.996f, 1f);
			}
			else if(m_selPosSmall == 1)
			{
				m_colorBrush = new Color(0.996f, 0.423f, 0.996f, 1f);
			}
			else if(m_selPosSmall == 2)
			{
				m_colorBrush = new Color(0.725f, 0.286f, 0.98f, 1f);
			}
			else if(m_selPosSmall == 3)
			{
				m_colorBrush = new Color(0.513f, 0.004f, 0.65f, 1f);
			}
			else if(m_selPosSmall == 4)
			{
				m_colorBrush = new Color(0.474f, 0f, 0.443f, 1f);
			}
		}
		else if(m_selPosCore == 6)
		{
			if(m_selPosSmall == 0)
			{
				m_colorBrush = new Color(0.996f, 0.996f, 0.996f, 1f);
			}
			else if(m_selPosSmall == 1)
			{
				m_colorBrush = new Color(0.796f, 0.796f, 0.796f, 1f);
			}
			else if(m_selPosSmall == 2)
			{
				m_colorBrush = new Color(0.596f, 0.596f, 0.596f, 1f);
			}
			else if(m_selPosSmall == 3)
			{
				m_colorBrush = new Color(0.4f, 0.4f, 0.4f, 1f);
			}
			else if(m_selPosSmall == 4)
			{
				m_colorBrush = new Color(0.2f, 0.2f, 0.2f, 1f);
			}
		}
	}
	
	/// <summary>
	/// Zoom is reset first so the capture shows the picture at normal scale and position; part
	/// colours are written to PlayerPrefs before the capture starts.
	/// </summary>
	public void ClickBut_Save()
	{
		m_isZoom = false;
		CheckZoom();
		mc_itemFun.f_SaveImage();
		StartCoroutine("PrintScreen");
	}
	
	private void ClickBut_Save2()
	{
		// Ends the session: undo history is dropped, the picture clone and its border clones are
		// destroyed, and the preview list is shown again.
		ml_stepMemory.Clear();
		Destroy(m_itemSel);
		mc_priView.f_ShowPriView();
		Display(false);
	}
	
	/// <summary>
	/// Selects family 6 shade 0, the same colour f_ClearAll paints, so the next taps erase.
	/// </summary>
	private void ClickBut_Clear()
	{
		m_selPosSmall = 0;
		ClickCore(6);
	}
	
	/// <summary>
	/// Repaints every part and drops the undo history, so this cannot be reverted with Cancel.
	/// </summary>
	private void ClickBut_ClearAll()
	{
		mc_itemFun.f_ClearAll();
		ml_stepMemory.Clear();
		ChangeStepMemory();
	}
	
	/// <summary>
	/// Pops the latest entry and restores its stored colour; the colour returned by f_ColorChange
	/// is discarded, so an undo cannot itself be undone.
	/// </summary>
	private void ClickBut_Cancel()
	{
		if(ml_stepMemory.Count > 0)
		{
			mc_itemFun.f_ColorChange(ml_stepMemory[ml_stepMemory.Count - 1].m_id, ml_stepMemory[ml_stepMemory.Count - 1].m_color);
			ml_stepMemory.RemoveAt(ml_stepMemory.Count - 1);
			ChangeStepMemory();
		}
	}
	
	/// <summary>
	/// The Cancel button shows its off sprite exactly when there is nothing to undo.
	/// </summary>
	private void ChangeStepMemory()
	{
		if(ml_stepMemory.Count == 0)
		{
			_but_Cancel.SetSprite("but_cancel_off");
		}
		else
		{
			_but_Cancel.SetSprite("but_cancel");
		}
	}
	
	private void ClickBut_Zoom()
	{
		if(m_isZoom == true)
		{
			m_isZoom = false;
		}
		else
		{
			m_isZoom = true;
		}
		CheckZoom();
	}
	
	/// <summary>
	/// Both branches reset the local position, so any drag offset is lost when zoom toggles; zoom
	/// scales the picture by 3.4 and raises it to y 2.8.
	/// </summary>
	private void CheckZoom()
	{
		if(m_isZoom == true)
		{
			_but_Zoom.SetSprite("but_zoomOff");
			m_itemSel.transform.localScale = new Vector3(3.4f, 3.4f, 1f);
			m_itemSel.transform.localPosition = new Vector3(0f, 2.8f, 0f);
		}
		else
		{
			_but_Zoom.SetSprite("but_zoomOn");
			m_itemSel.transform.localScale = Vector3.one;
			m_itemSel.transform.localPosition = new Vector3(0f, 1f, 0f);
		}
	}
	
	IEnumerator PrintScreen(){
		
		yield return new WaitForEndOfFrame ();
		
		// The off-screen camera renders into a screen-sized render texture, which is made active
		// so ReadPixels copies it into m_printScreen.
		m_cameraFoto.enabled = true;
		RenderTexture rt = new RenderTexture(Screen.width , Screen.height , 24);
		m_cameraFoto.targetTexture = rt;
		m_cameraFoto.Render();
		RenderTexture.active = rt;
		m_printScreen = new Texture2D(Screen.width,Screen.height);
		m_printScreen.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
		m_printScreen.Apply();
		
		// The camera, its target and the active render texture are reset and the temporary texture
		// destroyed, so normal rendering is unaffected.
		m_cameraFoto.enabled = false;
		Destroy(rt);
		m_cameraFoto.targetTexture = null;
		RenderTexture.active = null;
		
		// After one more frame, SendMessage reaches the private PrintScreen2 on this object.
		yield return 0;
		SendMessage("PrintScreen2");
	}

	private void PrintScreen2()
	{
		// m_printScreen is shrunk to slot size, then each pixel is written at the slot's offset;
		// picture 9, for example, fills x 149 to 291 and y 2 to 175.
		PreviewScreen = ScaleTexture(M_WIDTH, M_HEIGHT);
		
		Texture2D lt2_atlasCur = GetAtlasCur();
		
		for(int x = 0 ; x < M_WIDTH ; x ++)
		{
			for(int y = 0 ; y < M_HEIGHT ; y ++)
			{
				lt2_atlasCur.SetPixel(m_priViewPosCur.m_x + x , m_priViewPosCur.m_y + y , PreviewScreen.GetPixel(x,y));
			}
		}
		// Both temporary textures are destroyed once copied; the atlas change stays in memory
		// until f_SaveAtlasCur encodes it.
		lt2_atlasCur.Apply();
		Destroy(m_printScreen);
		Destroy(PreviewScreen);
		ClickBut_Save2();
	}
	
	/// <summary>
	/// The children atlas is returned regardless of item type.
	/// </summary>
	private Texture2D GetAtlasCur()
	{
		return m_atlas_Children;
	}
	
	/// <summary>
	/// Resamples m_printScreen by walking the flat pixel array row by row. Index i maps to x = i %
	/// width and y = i / width (integer division), sampled at (x/width, y/height). For width 143, i
	/// = 150 gives x 7 and y 1, so u = 7/143 and v = 1/174.
	/// </summary>
	Texture2D ScaleTexture(int targetWidth,int targetHeight)
	{
		Texture2D texture = new Texture2D (targetWidth, targetHeight, m_printScreen.format, true);
		Color[] texColors = texture.GetPixels(0);
		
		float incX = (float)1/targetWidth;
		float incY = (float)1/targetHeight;
		
		for ( int i = 0 ; i < texColors.Length ; i ++ )
		{
			texColors[i] = m_printScreen.GetPixelBilinear(incX * ((float)i % targetWidth), incY * Mathf.Floor(i/targetWidth));
		}
		
		texture.SetPixels( texColors, 0);
		texture.Apply();
		
		return texture;
	}
	
	/// <summary>
	/// Stores the atlas as PNG bytes in Base64 under "atlas_" plus the type name, e.g.
	/// "atlas_children".
	/// </summary>
	public void f_SaveAtlasCur()
	{
		Texture2D lt2_atlasCur = GetAtlasCur();
		byte[] lby_data = lt2_atlasCur.EncodeToPNG();
		PlayerPrefs.SetString("atlas_" + mc_priView.m_itemType, Convert.ToBase64String(lby_data));
	}
	
	/// <summary>
	/// Reverses f_SaveAtlasCur: LoadImage replaces the 2048 by 256 placeholder with the stored
	/// image, whose pixels are then copied into the live atlas; SetPixels needs both to have the
	/// same size.
	/// </summary>
	public void f_SetAtlasIsSaves()
	{
		Texture2D lt2_atlasCur = GetAtlasCur();
		Texture2D lt2_atlasTmp = new Texture2D (2048, 256);
		lt2_atlasTmp.LoadImage(Convert.FromBase64String(PlayerPrefs.GetString("atlas_" + mc_priView.m_itemType)));
		lt2_atlasCur.SetPixels(lt2_atlasTmp.GetPixels());
		lt2_atlasCur.Apply();
	}
}
