/*
 * Reveals text character by character over time into data.content.text. It pauses at each '<'
 * marker, which is removed once the pause ends. SetText must run before TextLabelUpdate, which is
 * called once per frame.
 */
using UnityEngine;

[System.Serializable]
public class TextLabel{
	
	string Text, TextToDisplay;
	
	public float speed;
	
	float t;
	
	public GUIItemData data;
	
	private float fromVal, toVal;
	
	private bool animate;
	
	public float pauseTime;
	
	bool pause;
	float p;
	
	public bool startDurationCount;
	
	public void SetText(string text){
		t = 0f;
		// toVal counts characters without any '<'. For "Hi<yo" it is 4: the reveal stops at "Hi"
		// for pauseTime, then Text becomes "Hiyo".
		Text = text.Replace("|", "\n");
		
		if(Text.Contains("<")){
			string[] ss = Text.Split(new char[]{'<'});
			string combi = string.Empty;
			foreach(string s in ss){
				combi += s;
			}
			toVal = combi.Length;
		}else{
			toVal = Text.Length;
		}
		
		TextToDisplay = string.Empty;
		fromVal = 0;
		
		animate = true;
		startDurationCount = false;
		
		pause = false;
		p = 0;
	}
	
	public void Show(){
		data.Show();
	}
	
	public void TextLabelUpdate(){
		if(animate){
			if(pause){
				p -= Time.deltaTime;
				if(p <= 0){
					int i = Text.IndexOf("<");
					string start = Text.Substring(0, i);
					string end = Text.Substring(i + 1, Text.Length - i - 1);
					Text = start + end;
					pause = false;
					data.content.text = start;
				}
				return;
			}
			
			// speed is in full reveals per second; t reaching 1 ends the animation.
			t += Time.deltaTime * speed;
			
			int val = (int)Mathf.Lerp(fromVal, toVal, t);
			TextToDisplay = Text.Substring(0, val);
			
			if(TextToDisplay.Contains("<")){
				int i = TextToDisplay.IndexOf("<");
				TextToDisplay = Text.Substring(0, i);
				pause = true;
				p = pauseTime;
				return;
			}else if(t >= 1){
				TextToDisplay = Text;
				animate = false;
				// Signals the caller that the full text is showing.
				startDurationCount = true;
			}
		}
		data.content.text = TextToDisplay;
	}
}
