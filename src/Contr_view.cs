/*
 * Drives the main screen of the app. On Start it records the analytics session and main screen,
 * sets up and shows the banner, the interstitial and the service through ManagerGoogle, then opens
 * the children item set in PriView. Update maps the Escape key to an action chosen by
 * m_gameStatus, which Awake sets to folder and f_DisplayFolder sets back to folder.
 */
using UnityEngine;

public class Contr_view : MonoBehaviour {
	public GameObject _obj_folder;
	
	
	
	[HideInInspector] public Enums.GameStatus m_gameStatus;

	private PriView mc_priView;
	private CoreView mc_coreView;
	private float m_time2;
	private float m_time = 21;

	void Awake () {
		mc_priView = GetComponent<PriView>();
		mc_coreView = GetComponent<CoreView>();
		m_gameStatus = Enums.GameStatus.folder;
		m_time2 = m_time;
	}

	
	// Use this for initialization
	void Start () {
		GAB.f_Track_Session(true);
		GAB.f_Track_ScreenMain();
		
		ManagerGoogle.f_BannerInit();
		ManagerGoogle.f_InterInit();
		ManagerGoogle.f_ServiceInit();
		
		ManagerGoogle.f_BannerShow();
		ManagerGoogle.f_InterLoadAndShow ();
		ManagerGoogle.f_ServiceStart ();

		ClickFolderChildren();
	}
	
	// Update is called once per frame
	void Update () {
		
		if (Input.GetKeyDown(KeyCode.Escape)) {
			if(m_gameStatus == Enums.GameStatus.folder){
				Application.Quit();
			}else if(m_gameStatus == Enums.GameStatus.priView){
				ToFolderFromPriView();
			}else if(m_gameStatus == Enums.GameStatus.game){
				// In game, Escape first saves through CoreView, then loads and shows an
				// interstitial; m_gameStatus is left unchanged here.
				mc_coreView.ClickBut_Save();
				ManagerGoogle.f_InterLoadAndShow();
			}
        }
		m_time2 += Time.deltaTime;
	}
	
	private void ToFolderFromPriView(){
		ManagerGoogle.f_InterShow();
		mc_priView.ClickBack();
		// Unity's Invoke calls APP_CLOSE by name one second later, which sends a session-end hit
		// before quitting.
		Invoke("APP_CLOSE",1);
		m_time2 = 0;
	}
	
	private void APP_CLOSE(){
		GAB.f_Track_Session(false);

		Application.Quit();
	}
	
	private void LOAD_INTERSTITIOM(){
		ManagerGoogle.f_InterLoad();
	}
	
	public void f_DisplayFolder(bool _flag){
		_obj_folder.SetActive(_flag);
		m_gameStatus = Enums.GameStatus.folder;
	}
	
	private void ClickFolderChildren(){
		ClickFolders(Enums.ItemType.children);
	}
	
	private void ClickFolderFlowers(){
		ClickFolders(Enums.ItemType.flowers);
	}
	
	private void ClickFolderMonstru(){
		ClickFolders(Enums.ItemType.monstru);
	}
	
	private void ClickFolderFish(){
		ClickFolders(Enums.ItemType.fish);
	}
	
	/// <summary>
	/// Every folder choice comes through here: PriView shows the chosen item type, then CoreView's
	/// f_SetAtlasIsSaves runs.
	/// </summary>
	private void ClickFolders(Enums.ItemType _itemType){
		mc_priView.f_ShowPriView(_itemType);
		mc_coreView.f_SetAtlasIsSaves();
	}

	private void ClickRate(){
		ManagerGoogle.f_AssessGoogle();
	}
	
	private void ClickRalvoroApp(){
		ManagerGoogle.f_AssessRalvoro();
	}
}
