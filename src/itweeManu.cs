/*
 * Runs a main menu in which seven 3D buttons slide in and out with iTween, taps are raycast
 * against their colliders, and OnGUI draws an about scroller, a paged help screen and a quit
 * dialog. Start and every overlay close call enableGUI, which resets the buttons and staggers the
 * three show-row coroutines. A tap on about, help, intro or start first runs hide, which sets
 * clicked so further taps are ignored. Then, after a delay, it shows an overlay or loads a level.
 * Sound and music choices persist in PlayerPrefs, where 0 means on.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class itweeManu : MonoBehaviour {
	
	// botton Object
	public GameObject aboutButton;
	public GameObject helpButton;
	public GameObject introButton;
	public GameObject musicButton;
	public GameObject soundButton;
	public GameObject moreAppsButton;
	
	public GameObject title;
	public GameObject startButton;
	
	//Textures and Materials
	public Material musicOn;
	public Material musicOff;
	public Material soundOn;
	public Material soundOff;
	public Texture aboutTexture;
	public Texture transparentTexture;
	public Texture closeAbout;
	public Texture doneTexture;
	public Texture[] helpTexture;
	public Texture leftArrowTexture;
	public Texture rightArrowTexture;
	public Texture quitTexture;
	
	/// <summary>
	/// Overlay state is spread over displayAboutStatus, displayHelpStatus and quitStatus. OnGUI and
	/// Update read these each frame to choose what to draw and whether OnSelection runs.
	/// </summary>
	private bool aboutStatus = false;
	private bool helpStatus = false;
	private bool moreAppsStatus = false;
	
	private Vector3 touchStartPos;
	private Vector3 touchEndPos;
	
	private Rect AboutTouchRect;
	private bool displayAboutStatus = false;
	public bool displayHelpStatus = false;
	/// <summary>
	/// AboutY is the about texture's top edge in pixels relative to the clipping group. It starts
	/// at Screen.height, below the group's visible height of 0.8 times the screen height, and
	/// decreases to scroll the text upward.
	/// </summary>
	private float AboutY;
	private int helpPage = 0;
	private int bubbleEffect = 0;
	
	private GUIStyle EmptyStyleButton = new GUIStyle();
	public GUIStyle tryStyleButton;
	public bool quitStatus = false;
	public bool clicked = false;
	public bool bubbleZoom = true;
	public AudioClip buttonSound;
	public AudioClip slidSound;
	
	public void Awake() {
		helpPage = 0;
		// Restores normal time scale. WaitForSeconds in the coroutines and the Time.deltaTime
		// scroll both use scaled time, so they would stall if the scale were left at zero.
		Time.timeScale = 1;
	}

	public void Start () {
		AudioListener.pause = false;
		bubbleZoom = true;
		bubbleEffect = 0;
		clicked = false;
		EmptyStyleButton = new GUIStyle();
		
		
		StartCoroutine(enableGUI());
		
		AboutY = Screen.height;
		quitStatus = false;
		AboutTouchRect = new Rect(Screen.width * 0.1f, AboutY, Screen.width * 0.8f, Screen.width * 1.6f);
		
		// With the default of 0, music counts as on. Muting the AudioSource on this object is how
		// music is turned off.
		if(PlayerPrefs.GetInt("musicStatus",0) == 0) {
			musicButton.renderer.material = musicOn;
			audio.mute = false;
		} else {
			musicButton.renderer.material = musicOff;
			audio.mute = true;
		}
		
		if(PlayerPrefs.GetInt("soundStatus",0) == 0){
			soundButton.renderer.material = soundOn;
		} else {
			soundButton.renderer.material = soundOff;
		}
	}
	
	public void Update () {
		
		if(Input.GetKeyDown(KeyCode.Escape)) {
			// Escape first closes any open overlay and replays the button entry. Only when no
			// overlay is open does it open or close the quit dialog.
			if(displayAboutStatus || displayHelpStatus) {
				displayAboutStatus = false;
				displayHelpStatus = false;
				StartCoroutine(enableGUI());
				clicked = false;
			} else {
				quitStatus = !quitStatus;
			}
		}
		
		
		if(displayAboutStatus){
			// Code for check if the about status in in the correct position
			AboutY -= Time.deltaTime * 100;
			if(AboutY + Screen.width * 2.4f < 0)
				AboutY = Screen.height;
			if(AboutY > Screen.height)
				AboutY = Screen.height;
			
			if(Input.touchCount > 0){
				if(Input.GetTouch(0).phase == TouchPhase.Moved){
					
					// Dragging adds to the automatic scroll at four times the finger movement. An
					// upward drag, which has positive y in screen coordinates, pushes the text up
					// faster. A downward drag is capped at Screen.height by the check above on the
					// next frame.
					AboutY -= Input.GetTouch(0).deltaPosition.y * 4;
					
				}
			}
			
		} else {
			// Menu taps are only handled while the about scroller is closed.
			OnSelection();
		}
	}
	
	public IEnumerator showFirstRow() {
		// Left-column buttons (about, help, intro) move by -12 and right-column ones by +12. The
		// second, slower move starts 0.5 s into the 1 s first move, so the two tweens overlap.
		iTween.MoveBy(aboutButton.gameObject,new Vector3(-12,0,0),1.0f);
		iTween.MoveBy(musicButton.gameObject,new Vector3(12,0,0),1.0f);
		iTween.MoveBy(soundButton.gameObject,new Vector3(12,0,0),1.0f);
		yield return new WaitForSeconds(0.5f);
		iTween.MoveBy(aboutButton.gameObject,new Vector3(4,0,0),3);
		iTween.MoveBy(musicButton.gameObject,new Vector3(-3,0,0),3);
		iTween.MoveBy(soundButton.gameObject,new Vector3(-3,0,0),3);
		
	}
	
	public IEnumerator showSecondRow() {
		iTween.MoveBy(helpButton.gameObject,new Vector3(-12,0,0),1.0f);
		iTween.MoveBy(moreAppsButton.gameObject,new Vector3(12,0,0),1.0f);
		yield return new WaitForSeconds(0.5f);
		iTween.MoveBy(helpButton.gameObject,new Vector3(4,0,0),3);
		iTween.MoveBy(moreAppsButton.gameObject,new Vector3(-3,0,0),3);
	}
	
	public IEnumerator showThirdRow() {
		iTween.MoveBy(introButton.gameObject,new Vector3(-12,0,0),1.0f);
		iTween.MoveBy(startButton.gameObject,new Vector3(12,0,0),1.0f);
		yield return new WaitForSeconds(0.5f);
		iTween.MoveBy(introButton.gameObject,new Vector3(4,0,0),3);
		iTween.MoveBy(startButton.gameObject,new Vector3(-3,0,0),3);
	}
	
	public IEnumerator hideFirstRow(){
		// Each hide lifts the buttons by 7 and shifts them 2 sideways. After 0.3 s a 1 s move of
		// 13 the other way and 6 down starts while the first is still running.
		iTween.MoveBy(aboutButton.gameObject,new Vector3(-2,7,0.08082798f),1.5f);
		iTween.MoveBy(musicButton.gameObject,new Vector3(2,7,0.08082798f),1.5f);
		iTween.MoveBy(soundButton.gameObject,new Vector3(2,7,0.08082798f),1.5f);
		yield return new WaitForSeconds(0.3f);
		iTween.MoveBy(aboutButton.gameObject,new Vector3(13,-6,0.08082798f),1f);
		iTween.MoveBy(musicButton.gameObject,new Vector3(-13,-6,0.08082798f),1f);
		iTween.MoveBy(soundButton.gameObject,new Vector3(-13,-6,0.08082798f),1f);
		
	}
	
	public IEnumerator hideSecondRow(){
		iTween.MoveBy(helpButton.gameObject,new Vector3(-2,7,0.08082798f),1.5f);
		iTween.MoveBy(moreAppsButton.gameObject,new Vector3(2,7,0.08082798f),1.5f);
		yield return new WaitForSeconds(0.3f);
		iTween.MoveBy(helpButton.gameObject,new Vector3(13,-6,0.08082798f),1f);
		iTween.MoveBy(moreAppsButton.gameObject,new Vector3(-13,-6,0.08082798f),1f);
	}
	
	public IEnumerator hideThirdRow() {
		iTween.MoveBy(introButton.gameObject,new Vector3(-2,7,0.08082798f),1.5f);
		iTween.MoveBy(startButton.gameObject,new Vector3(2,7,0.08082798f),1.5f);
		yield return new WaitForSeconds(0.3f);
		iTween.MoveBy(introButton.gameObject,new Vector3(13,-6,0.08082798f),1f);
		iTween.MoveBy(startButton.gameObject,new Vector3(-13,-6,0.08082798f),1f);
	}
	
	public void DisplayAbout() {
		GUI.DrawTexture(new Rect(Screen.width * 0.06f, Screen.height * 0.06f, Screen.width * 0.88f, Screen.height * 0.88f), transparentTexture);
		// The group clips the tall about texture to the inner 80% of the screen. Coordinates
		// inside it are relative to the group's corner, which is why AboutY starts at
		// Screen.height.
		GUI.BeginGroup(new Rect(Screen.width * 0.1f, Screen.height * 0.1f, Screen.width * 0.8f, Screen.height * 0.8f));
			GUI.DrawTexture(new Rect(0, AboutY, Screen.width * 0.8f, Screen.width * 2.4f), aboutTexture);
		GUI.EndGroup();
		GUI.DrawTexture(new Rect(Screen.width * 0.9f, Screen.height * 0.1f - Screen.width * 0.1f / 2, Screen.width * 0.07f, Screen.width * 0.07f), closeAbout);
		
		// The invisible button sits slightly up and left of the drawn close icon. Pressing it
		// resets the scroll and replays the menu entry.
		if(GUI.Button(new Rect(Screen.width * 0.88f, Screen.height * 0.08f - Screen.width * 0.1f / 2, Screen.width * 0.077f, Screen.width * 0.077f), "", EmptyStyleButton)) {
			AboutY = Screen.height;
			displayAboutStatus = false;
			StartCoroutine(enableGUI());
			clicked = false;
		}
	}
	
	public void DisplayHelp() {
		// helpPage cycles 0 through 3, so helpTexture needs at least four entries.
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), helpTexture[helpPage]);
		GUI.DrawTexture(new Rect(0, Screen.height - Screen.width * 0.12f, Screen.width * 0.15f, Screen.width * 0.056f), doneTexture);
		if(GUI.Button(new Rect(0, Screen.height - Screen.width * 0.12f, Screen.width * 0.15f, Screen.width * 0.056f), "", EmptyStyleButton)) {
			Debug.Log("press");
			displayHelpStatus = false;
			StartCoroutine(enableGUI());
			clicked = false;
		}
		
		// Subtracting half of bubbleEffect, with integer division, keeps the arrow roughly centred
		// while its size grows by bubbleEffect.
		GUI.DrawTexture(new Rect(Screen.width * 0.03f - bubbleEffect / 2, Screen.height * 0.5f - bubbleEffect / 2, Screen.width * 0.1f + bubbleEffect, Screen.width * 0.07f + bubbleEffect), leftArrowTexture);
		if(GUI.Button(new Rect(Screen.width * 0.03f - bubbleEffect / 2, Screen.height * 0.5f - bubbleEffect / 2, Screen.width * 0.1f + bubbleEffect, Screen.width * 0.07f + bubbleEffect), "", EmptyStyleButton)) {
			Debug.Log("press");
			// Page navigation wraps: left from page 0 goes to 3, and right from 3 goes to 0.
			if(helpPage == 0) 
				helpPage = 3;
			else
				helpPage--;
		}
			
		GUI.DrawTexture(new Rect(Screen.width * 0.87f - bubbleEffect / 2, Screen.height * 0.5f - bubbleEffect / 2, Screen.width * 0.1f + bubbleEffect, Screen.width * 0.07f + bubbleEffect), rightArrowTexture);
		if(GUI.Button(new Rect(Screen.width * 0.87f - bubbleEffect / 2, Screen.height * 0.5f - bubbleEffect / 2, Screen.width * 0.1f + bubbleEffect, Screen.width * 0.07f + bubbleEffect), "", EmptyStyleButton)) {
			Debug.Log("press");
			if(helpPage == 3)
				helpPage= 0;
			else
				helpPage++;
		}
		
		// bubbleEffect changes by 1 on every OnGUI call, which can happen several times per frame.
		// It pulses between -1 and just over 3% of screen width, for example up to 25 at width
		// 800.
		if(bubbleZoom) {
			bubbleEffect += 1;
			if(bubbleEffect > Screen.width * 0.03f)
				bubbleZoom = false;
		} else if(!bubbleZoom) {
			bubbleEffect -= 1;
			if(bubbleEffect < 0)
				bubbleZoom = true;
		}		
		
		print(""+bubbleEffect);
	}
	
	public IEnumerator enableGUI() {
		// Fixed start positions make every entry animation begin from the same layout, whatever
		// position earlier tweens left the buttons in. The show tweens then move relative to these
		// positions.
		aboutButton.transform.position = new Vector3(-28, 7, 0.08082798f);
		helpButton.transform.position = new Vector3(-28, 4, 0.08082798f);
		introButton.transform.position = new Vector3(-28, 1, 0.08082798f);
		musicButton.transform.position = new Vector3(22.91059f, 7, 0.08082798f);
		soundButton.transform.position = new Vector3(18.65733f, 7, 0.08082798f);
		moreAppsButton.transform.position = new Vector3(28, 4, 0.08082798f);
		startButton.transform.position = new Vector3(28, 1, 0.08082798f);
		
		if(PlayerPrefs.GetInt("soundStatus",0) == 0)
			AudioSource.PlayClipAtPoint(slidSound, Camera.main.transform.position);
		
		StartCoroutine(showFirstRow());
		
		// The 0.1 s gaps stagger the three rows. clicked is cleared about 0.2 s after the first
		// row starts moving.
		yield return new WaitForSeconds(0.1f);
		StartCoroutine(showSecondRow());
		
		yield return new WaitForSeconds(0.1f);
		StartCoroutine(showThirdRow());
		
		clicked = false;
	}
	
	public IEnumerator hide() {
		// Setting clicked at once blocks OnSelection's raycast handling, so a second tap cannot
		// start another action while the buttons leave.
		clicked = true;
		if(PlayerPrefs.GetInt("soundStatus",0) == 0)
			AudioSource.PlayClipAtPoint(slidSound, Camera.main.transform.position);
		
		StartCoroutine(hideFirstRow());
		
		yield return new WaitForSeconds(0.15f);
		StartCoroutine(hideSecondRow());
		
		yield return new WaitForSeconds(0.15f);
		StartCoroutine(hideThirdRow());
	}

	public void OnGUI() {
		if(GUI.Button(new Rect(0, 0, Screen.width * 0.1f, Screen.width * 0.1f), "", tryStyleButton)) {
				
		}
		if(displayAboutStatus)
			DisplayAbout();
		if(displayHelpStatus)
			DisplayHelp();
		
		if(quitStatus){
			GUI.DrawTexture(new Rect(Screen.width * 0.27f, Screen.height * 0.3f, Screen.width * 0.46f, Screen.height * 0.4f), quitTexture);
			// Both dialog buttons draw nothing, because quitTexture supplies the visuals. The left
			// button quits the application and the right one closes the dialog.
			if(GUI.Button(new Rect(Screen.width * 0.34f, Screen.height * 0.53f, Screen.width * 0.1f, Screen.height * 0.1f), "", EmptyStyleButton)) {
					if(PlayerPrefs.GetInt("soundStatus",0) == 0)
						AudioSource.PlayClipAtPoint(buttonSound, Camera.main.transform.position);
					Application.Quit();
			}
			if(GUI.Button(new Rect(Screen.width * 0.56f, Screen.height * 0.53f, Screen.width * 0.1f, Screen.height * 0.1f), "", EmptyStyleButton)) {
				if(PlayerPrefs.GetInt("soundStatus",0) == 0)
					AudioSource.PlayClipAtPoint(buttonSound, Camera.main.transform.position);
				quitStatus = false;
			}
			
			
		}
		
	}
	
	void OnSelection() {
		Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
        RaycastHit hit = new RaycastHit();

		if (Input.touchCount > 0)
		{
		    // Record start position.
		    if (Input.GetTouch(0).phase == TouchPhase.Began)
		    touchStartPos = Input.GetTouch(0).position;

		    // Record end position when user releases finger.
		    if (Input.GetTouch(0).phase == TouchPhase.Ended)
		    touchEndPos = Input.GetTouch(0).position;
			// Compares the lengths of the start and end position vectors, not the distance between
			// the points. A release counts as a tap when the lengths differ by less than 8 pixels.
			if(touchStartPos.magnitude - touchEndPos.magnitude > -8 && touchStartPos.magnitude - touchEndPos.magnitude < 8)
				if(Input.GetTouch(0).phase == TouchPhase.Ended){
						
					ray = Camera.mainCamera.ScreenPointToRay (Input.GetTouch (0).position);
					if (Physics.Raycast (ray, out hit) && !clicked) {
						
						// Actions are chosen by substring of the hit collider's name, tested in
						// order. A name containing "sound" is handled as the sound toggle even if
						// it also contains another keyword.
						string selectedItem = ""+hit.collider.name;
			
						
						
						if(selectedItem.Contains("sound")){
							// Toggling only flips the stored flag and the button material. Effects
							// are played later only while soundStatus reads 0.
							if(PlayerPrefs.GetInt("soundStatus",0) == 0){
								PlayerPrefs.SetInt("soundStatus",1);
								soundButton.renderer.material = soundOff;
							}
							else{
								PlayerPrefs.SetInt("soundStatus",0);
								soundButton.renderer.material = soundOn;
							}
						}else if(selectedItem.Contains("music")){
							if(PlayerPrefs.GetInt("musicStatus",0) == 0){
								PlayerPrefs.SetInt("musicStatus",1);
								musicButton.renderer.material = musicOff;
								audio.mute = true;
							}
							else{
								PlayerPrefs.SetInt("musicStatus",0);
								musicButton.renderer.material = musicOn;
								audio.mute = false;
							}
					
						}else if(selectedItem.Contains("moreApps")) {
							// Opens an external web page, and the menu stays in place.
							Application.OpenURL("https://play.google.com/store/search?q=drasadex&c=apps");
						}else {
							StartCoroutine(ButtonPressed(selectedItem));
						}
						
					}
				}
    	}
		
		
		
	}
	
	
	public IEnumerator ButtonPressed(string selectedItem) {
		
		// Each branch first starts the hide animation and waits 1 s. Only then does it load a
		// scene by build index or set an overlay flag that OnGUI starts drawing.
		if(selectedItem.Contains("intro")) {
			StartCoroutine(hide());
			yield return new WaitForSeconds(1.0f);
			Application.LoadLevel(0);
			
		} else if(selectedItem.Contains("help")) {
			StartCoroutine(hide());
			yield return new WaitForSeconds(1.0f);
			displayHelpStatus = true;
			
		} else if(selectedItem.Contains("about")) {
			StartCoroutine(hide());
			yield return new WaitForSeconds(1.0f);
			displayAboutStatus = true;
			
		} else if(selectedItem.Contains("start")) {
			StartCoroutine(hide());
			yield return new WaitForSeconds(1.0f);
			Application.LoadLevel(3);
			
		}
	}
	
	
}
