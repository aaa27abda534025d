/*
 * One second after start, the splash scales from fromScale to toScale over 1/Speed1 seconds and
 * plays a clip. It then shows a "Loading" label with dots. When the label text reaches the length
 * of the dots string, it starts loading scene nextLevel in the background and resets the dots
 * every half second.
 */
using UnityEngine;

public class SplashSceen : MonoBehaviour {
	
	public Vector3 fromScale,toScale;
	bool animate1 = false, animate2 = false;
	float t = 0;
	public float Speed1,Speed2;
	public AudioSource audioSource;
	public AudioClip clip;
	
	public TextLabel text;
	public GUIItemData loading;
	public int nextLevel;
	
	bool showLoading = false;
	float pauseTime;
	
	bool loaded = false;
	string dots = "...";
	
	void Start () {
		t = 0;
		Invoke("StartAnimation",1);
		
		loading.content.text = "Loading";
	}
	
	void Update () {
		if(animate1){
			t+=Time.deltaTime*Speed1;
			transform.localScale = Vector3.Lerp(fromScale,toScale,t);
			if(t>=1){
				animate1 = false;
				text.SetText(dots);
				pauseTime = 0;
				showLoading = true;
			}
		}else{
			
			if(t>1){
				text.TextLabelUpdate();
				if(text.data.content.text.Length == dots.Length){
					if(!loaded){
						// The loaded flag makes sure the async load is started only once.
						Application.LoadLevelAsync(nextLevel);
						loaded = true;
					}
					pauseTime +=Time.deltaTime;
					if(pauseTime >= 0.5f){
						pauseTime =0;
						text.SetText(dots);
					}
				}
			}
		}
	}
	
	void OnGUI(){
		if(showLoading){
			// AutoResolution is called before drawing the loading label and the dots label.
			GUIx.AutoResolution();
			loading.Show();
			text.Show();
		}
	}
	
	void StartAnimation(){
		animate1 = true;
		audioSource.PlayOneShot(clip);
	}
}
