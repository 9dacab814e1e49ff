/*
 * Runs a car-selection screen in which the player cycles through four car objects and paints the
 * one on show with one of nine colours, storing every choice in PlayerPrefs. The shared state is
 * the key "selectedCar" (0 to 3); the keys "car0" to "car3" each hold an index into colors for
 * that car, and "selectedColor" holds the last pick. Start shows the stored car, repaints all four
 * bodies, lays out the swatch row and applies the mute settings. OnGUI then draws and handles
 * every control on each GUI event. Back and Escape load scene 0, and continue loads scene 2.
 */
using UnityEngine;

[System.Serializable]

public class CarSelectionGUI : MonoBehaviour {
	
	public Texture blueTexture;
	public Texture choclateTexture;
	public Texture cyanTexture;
	public Texture greenTexture;
	public Texture magendaTexture;
	public Texture OrangeTexture;
	public Texture pinkTexture;
	public Texture redTexture;
	public Texture yellowTexture;
	public Texture colorBarTexture;
	
	public GUIStyle backTexture;
	public GUIStyle continueTexture;
	public GUIStyle rightTexture;
	public GUIStyle leftTexture;
	
	public Texture selectTexture;
	
	/// <summary>
	/// Indexed by car number, so it needs at least four entries, as cars and body do.
	/// </summary>
	public Texture[] carParameters;
	
	public GameObject ramp;
	
	public GUIStyle emptyStyle;
	
	/// <summary>
	/// Indexed by colour number 0 to 8, the same number stored under each "carN" key.
	/// </summary>
	public Material[] colors;
	public GameObject[] body;
	
	/// <summary>
	/// Nine swatch rectangles whose index matches the colors index, so a stored colour number can
	/// also pick its rectangle for the highlight.
	/// </summary>
	private Rect[] rects;

	public GameObject[] cars;
	
	
	public AudioClip buttonSound;
	public AudioSource musicSource;
	public AudioSource soundSource;
	
	public void Start () {

		emptyStyle = new GUIStyle();
		
		rects = new Rect[9];
		// Only one car is set active here, and the left and right buttons keep it that way by
		// hiding the current car before changing the index.
		cars[PlayerPrefs.GetInt("selectedCar",0)].active=true;
		// A car with no saved colour falls back to index 0, the first swatch.
		body[0].renderer.material.color = colors[PlayerPrefs.GetInt("car0", 0)].color;
		body[1].renderer.material.color = colors[PlayerPrefs.GetInt("car1", 0)].color;
		body[2].renderer.material.color = colors[PlayerPrefs.GetInt("car2", 0)].color;
		body[3].renderer.material.color = colors[PlayerPrefs.GetInt("car3", 0)].color;
		
		// The x position steps by 0.11 of the screen width, and the y position and both sizes also
		// scale with width, so the row keeps its shape on any aspect ratio. For a width of 1000,
		// swatch 0 spans x 10 to 84 and swatch 8 spans x 890 to 964, with y about 14.3 and height
		// 80.
		rects[0]=new Rect(Screen.width*0.01f,Screen.width*0.2f/14, Screen.width*0.074f,Screen.width*0.08f);
		
		rects[1]=new Rect(Screen.width*0.12f,Screen.width*0.2f/14, Screen.width*0.074f,Screen.width*0.08f);
		
		rects[2]=new Rect(Screen.width*0.23f,Screen.width*0.2f/14, Screen.width*0.074f,Screen.width*0.08f);
		
		rects[3]=new Rect(Screen.width*0.34f,Screen.width*0.2f/14, Screen.width*0.074f,Screen.width*0.08f);
		
		rects[4]=new Rect(Screen.width*0.45f,Screen.width*0.2f/14, Screen.width*0.074f,Screen.width*0.08f);
		
		rects[5]=new Rect(Screen.width*0.56f,Screen.width*0.2f/14, Screen.width*0.074f,Screen.width*0.08f);
		
		rects[6]=new Rect(Screen.width*0.67f,Screen.width*0.2f/14, Screen.width*0.074f,Screen.width*0.08f);
		
		rects[7]=new Rect(Screen.width*0.78f,Screen.width*0.2f/14, Screen.width*0.074f,Screen.width*0.08f);

		rects[8]=new Rect(Screen.width*0.89f,Screen.width*0.2f/14, Screen.width*0.074f,Screen.width*0.08f);

		// The menu's settings: 0, also the default, is on; anything else mutes the source.
		if (PlayerPrefs.GetInt ("musicStatus",0) == 0)
						musicSource.mute = false;
				else
						musicSource.mute = true;
		if (PlayerPrefs.GetInt ("soundStatus",0) == 0)
						soundSource.mute = false;
				else
						soundSource.mute = true;

		
	}
	
	
	public void OnGUI () {

		// The texture is drawn first and an unstyled button is laid over the same rectangle, so
		// the texture serves as the button's face.
		GUI.DrawTexture(rects[0],blueTexture);
		if(GUI.Button(rects[0], string.Empty, emptyStyle)) {
			
			Debug.Log ("blue");
			// Every swatch repeats this block with its own index i. It repaints the body of the
			// car on show, stores i under "car" plus the car number, and records i as
			// selectedColor. For example, with car 2 shown, clicking cyan sets "car2" to 2.
			body[PlayerPrefs.GetInt("selectedCar",0)].renderer.material.color = colors[0].color;
			PlayerPrefs.SetInt("car"+PlayerPrefs.GetInt("selectedCar",0),0);
			PlayerPrefs.SetInt("selectedColor",0);
			soundSource.PlayOneShot(buttonSound);
		}
		
		GUI.DrawTexture(rects[1],choclateTexture);
		if(GUI.Button(rects[1], string.Empty, emptyStyle)) {
			
			Debug.Log ("choclate");
			body[PlayerPrefs.GetInt("selectedCar",0)].renderer.material.color = colors[1].color;
			PlayerPrefs.SetInt("car"+PlayerPrefs.GetInt("selectedCar",0),1);
			PlayerPrefs.SetInt("selectedColor",1);
			soundSource.PlayOneShot(buttonSound);
		}
		
		GUI.DrawTexture(rects[2],cyanTexture);
		if(GUI.Button(rects[2], string.Empty, emptyStyle)) {
			
			Debug.Log ("cyan");
			body[PlayerPrefs.GetInt("selectedCar",0)].renderer.material.color = colors[2].color;
			PlayerPrefs.SetInt("car"+PlayerPrefs.GetInt("selectedCar",0),2);
			PlayerPrefs.SetInt("selectedColor",2);
			soundSource.PlayOneShot(buttonSound);
		}
		
		GUI.DrawTexture(rects[3],greenTexture);
		if(GUI.Button(rects[3], string.Empty, emptyStyle)) {
			
			Debug.Log ("green");
			body[PlayerPrefs.GetInt("selectedCar",0)].renderer.material.color = colors[3].color;
			PlayerPrefs.SetInt("car"+PlayerPrefs.GetInt("selectedCar",0),3);
			PlayerPrefs.SetInt("selectedColor",3);
			soundSource.PlayOneShot(buttonSound);
		}
		
		GUI.DrawTexture(rects[4],magendaTexture);
		if(GUI.Button(rects[4], string.Empty, emptyStyle)) {
			
			Debug.Log ("magenda");
			body[PlayerPrefs.GetInt("selectedCar",0)].renderer.material.color = colors[4].color;
			PlayerPrefs.SetInt("car"+PlayerPrefs.GetInt("selectedCar",0),4);
			PlayerPrefs.SetInt("selectedColor",4);
			soundSource.PlayOneShot(buttonSound);
		}
		
		GUI.DrawTexture(rects[5],OrangeTexture);
		if(GUI.Button(rects[5], string.Empty, emptyStyle)) {
			
			Debug.Log ("orange");
			body[PlayerPrefs.GetInt("selectedCar",0)].renderer.material.color = colors[5].color;
			PlayerPrefs.SetInt("car"+PlayerPrefs.GetInt("selectedCar",0),5);
			PlayerPrefs.SetInt("selectedColor",5);
			soundSource.PlayOneShot(buttonSound);
		}
		
		GUI.DrawTexture(rects[6],pinkTexture);
		if(GUI.Button(rects[6], string.Empty, emptyStyle)) {
			
			Debug.Log ("pink");
			body[PlayerPrefs.GetInt("selectedCar",0)].renderer.material.color = colors[6].color;
			PlayerPrefs.SetInt("car"+PlayerPrefs.GetInt("selectedCar",0),6);
			PlayerPrefs.SetInt("selectedColor",6);
			soundSource.PlayOneShot(buttonSound);
		}
		
		GUI.DrawTexture(rects[7],redTexture);
		if(GUI.Button(rects[7], string.Empty, emptyStyle)) {
			
			Debug.Log ("red");
			body[PlayerPrefs.GetInt("selectedCar",0)].renderer.material.color = colors[7].color;
			PlayerPrefs.SetInt("car"+PlayerPrefs.GetInt("selectedCar",0),7);
			PlayerPrefs.SetInt("selectedColor",7);
			soundSource.PlayOneShot(buttonSound);
		}

		
		GUI.DrawTexture(rects[8],yellowTexture);
		if(GUI.Button(rects[8], string.Empty, emptyStyle)) {
			
			Debug.Log ("yellow");
			body[PlayerPrefs.GetInt("selectedCar",0)].renderer.material.color = colors[8].color;
			PlayerPrefs.SetInt("car"+PlayerPrefs.GetInt("selectedCar",0),8);
			PlayerPrefs.SetInt("selectedColor",8);
			soundSource.PlayOneShot(buttonSound);
		}
		
		// The buttons are placed by screen height but sized by screen width; the ad call follows
		// the asynchronous scene request.
		if(GUI.Button(new Rect(Screen.width*0.01f,Screen.height*0.75f,Screen.width*0.25f,Screen.width*0.065f), string.Empty, backTexture)) {
			Debug.Log ("press");
			soundSource.PlayOneShot(buttonSound);
			Application.LoadLevelAsync(0);
			AdManager.showAdMobAd();

		}

		if(GUI.Button(new Rect(Screen.width-Screen.width*0.26f,Screen.height*0.75f,Screen.width*0.25f,Screen.width*0.065f), string.Empty, continueTexture)) {
			Debug.Log ("press");
			soundSource.PlayOneShot(buttonSound);
			
			Application.LoadLevelAsync(2);
			AdManager.showAdMobAd();

		}
		
		// Moves forward through the cars, wrapping from 3 back to 0.
		if(GUI.Button(new Rect(Screen.width*0.05f,Screen.height*0.55f,Screen.width*0.1f,Screen.width*0.07f), string.Empty, leftTexture)) {
			soundSource.PlayOneShot(buttonSound);
			Debug.Log ("press");
			
			cars[PlayerPrefs.GetInt("selectedCar",0)].active=false;

			if(PlayerPrefs.GetInt("selectedCar",0)==3)
				PlayerPrefs.SetInt("selectedCar",0);
			else 
				PlayerPrefs.SetInt("selectedCar",PlayerPrefs.GetInt("selectedCar",0)+1);

		cars[PlayerPrefs.GetInt("selectedCar",0)].active=true;
		}
		
		// Moves backward through the cars, wrapping from 0 to 3.
		if(GUI.Button(new Rect(Screen.width*0.85f,Screen.height*0.55f,Screen.width*0.1f,Screen.width*0.07f), string.Empty, rightTexture)) {
			Debug.Log ("press");
			soundSource.PlayOneShot(buttonSound);
			cars[PlayerPrefs.GetInt("selectedCar",0)].active=false;
			
			if(PlayerPrefs.GetInt("selectedCar",0)==0)
				PlayerPrefs.SetInt("selectedCar",3);
			else 
				PlayerPrefs.SetInt("selectedCar",PlayerPrefs.GetInt("selectedCar",0)-1);
			
			// Repaints the newly shown body from its own stored colour index, so that each car
			// keeps its own colour.
			body[PlayerPrefs.GetInt("selectedCar",0)].renderer.material.color = colors[PlayerPrefs.GetInt("car"+PlayerPrefs.GetInt("selectedCar",0),0)].color;
			cars[PlayerPrefs.GetInt("selectedCar",0)].active=true;
		}
		
		// Drawn after all the buttons, so the highlight covers the stored colour of the car now on
		// show, and a click made in this same pass moves it at once.
		GUI.DrawTexture(rects[PlayerPrefs.GetInt("car"+PlayerPrefs.GetInt("selectedCar",0),0)],selectTexture);
		
		// Shows the parameters image for the car now on show, so carParameters needs one entry per
		// car.
		GUI.DrawTexture(new Rect(0,Screen.width*0.1f,Screen.width*0.3f,Screen.width*0.2f),carParameters[PlayerPrefs.GetInt("selectedCar",0)]);
		
	}

	public void Update () {
		
		// On Android, Unity reports the back key as Escape, so the back key also returns to scene
		// 0.
		if(Input.GetKeyDown(KeyCode.Escape))
			Application.LoadLevelAsync(0);
		
	}
}
