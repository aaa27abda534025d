/*
 * Keeps one user's save data in PlayerPrefs, putting userName before every key so several profiles
 * share one store. Load and Save move money, dynamite count, camera mode and the sound and
 * first-play flags between PlayerPrefs and the GameStateManager and NewCamera statics. SaveLevel
 * and LoadLevel do the same for the star flags and the unlocked-level count of the selected world.
 * Delete removes some of this profile's keys, resets the game-state totals and destroys the
 * object. ProfileManager creates these objects and keeps the list.
 */
using UnityEngine;

[System.Serializable]
public class ProfileData : MonoBehaviour {
	public string userName;
	public int totalDollars;
	public int dynamites;
	
	[System.Serializable]
	public class WorldData{
		/// <summary>
		/// One flag per level in each array. SaveLevel assigns the selected world's arrays, and C#
		/// arrays are references, so both sides share one array.
		/// </summary>
		public bool[] stars1;
		public bool[] stars2;
		public bool[] stars3;
	}
	
	public WorldData[] worldData;
	
	public void Start(){
		// One entry for each of two worlds; a selectedWorld.index outside 0 or 1 throws in SaveLevel.
		worldData = new WorldData[]{ new WorldData(), new WorldData() };
	}

	public void Load(){
		// GetInt returns 0 when a key is missing, so a new profile loads 0 dollars, 0 dynamites
		// and camera mode 0.
		totalDollars = PlayerPrefs.GetInt(userName+"TD");
		dynamites = PlayerPrefs.GetInt(userName+"DYNAMITES");
		NewCamera.cameraMode = PlayerPrefs.GetInt(userName+"CAM");
		// Sound counts as on unless the stored value equals SoundState.OFF.
		MonoSingleton<GameStateManager>.Instance.soundState =(PlayerPrefs.GetInt(userName+"SOUND") == (int)SoundState.OFF) ? false : true;
		
		// First play is true only when the stored value equals FirstPlay.YES.
		MonoSingleton<GameStateManager>.Instance.isFirstPlay = (PlayerPrefs.GetInt(userName+"1STPLAY") == (int)FirstPlay.YES) ? true : false;
	}
	public void Save(){
		// Save first copies the current totals from GameStateManager, so it writes the game's
		// values, not the ones Load read.
		dynamites = MonoSingleton<GameStateManager>.Instance.dynamites;
		totalDollars = MonoSingleton<GameStateManager>.Instance.totalDollars;
		
		PlayerPrefs.SetInt(userName+"TD",totalDollars);
		PlayerPrefs.SetInt(userName+"DYNAMITES",dynamites);
		PlayerPrefs.SetInt(userName+"CAM",NewCamera.cameraMode);
		PlayerPrefs.SetInt(userName+"SOUND", (MonoSingleton<GameStateManager>.Instance.soundState) ? (int) SoundState.ON : (int) SoundState.OFF);
		PlayerPrefs.SetInt(userName+"1STPLAY", (MonoSingleton<GameStateManager>.Instance.isFirstPlay) ? (int) FirstPlay.YES : (int) FirstPlay.NO);
	}
	
	public void SaveLevel(){
		worldData[MonoSingleton<GameStateManager>.Instance.selectedWorld.index].stars1 = MonoSingleton<GameStateManager>.Instance.selectedWorld.stars1;
		worldData[MonoSingleton<GameStateManager>.Instance.selectedWorld.index].stars2 = MonoSingleton<GameStateManager>.Instance.selectedWorld.stars2;
		worldData[MonoSingleton<GameStateManager>.Instance.selectedWorld.index].stars3 = MonoSingleton<GameStateManager>.Instance.selectedWorld.stars3;
		
		// Per-level keys join userName, world name, level index and a suffix: user "p1", world
		// "w", level 2 gives "p1w2STARS1", stored as 1 or 0. Each array needs at least numOfLevels
		// entries.
		for(int i=0;i<MonoSingleton<GameStateManager>.Instance.selectedWorld.numOfLevels;i++){
			PlayerPrefs.SetInt(userName+MonoSingleton<GameStateManager>.Instance.selectedWorld.name+i+"STARS1",(worldData[MonoSingleton<GameStateManager>.Instance.selectedWorld.index].stars1[i])?1:0);
			PlayerPrefs.SetInt(userName+MonoSingleton<GameStateManager>.Instance.selectedWorld.name+i+"STARS2",(worldData[MonoSingleton<GameStateManager>.Instance.selectedWorld.index].stars2[i])?1:0);
			PlayerPrefs.SetInt(userName+MonoSingleton<GameStateManager>.Instance.selectedWorld.name+i+"STARS3",(worldData[MonoSingleton<GameStateManager>.Instance.selectedWorld.index].stars3[i])?1:0);
		}
		
		PlayerPrefs.SetInt(userName+MonoSingleton<GameStateManager>.Instance.selectedWorld.name+"LU",MonoSingleton<GameStateManager>.Instance.selectedWorld.levelsUnlocked);
	}
	public void LoadLevel(){
		// Writes into the selected world's arrays in place; a missing key reads as 0, which gives
		// false.
		for(int i=0;i<MonoSingleton<GameStateManager>.Instance.selectedWorld.numOfLevels;i++){
			MonoSingleton<GameStateManager>.Instance.selectedWorld.stars1[i] = (PlayerPrefs.GetInt(userName+MonoSingleton<GameStateManager>.Instance.selectedWorld.name+i+"STARS1")==1)?true:false;
			MonoSingleton<GameStateManager>.Instance.selectedWorld.stars2[i] = (PlayerPrefs.GetInt(userName+MonoSingleton<GameStateManager>.Instance.selectedWorld.name+i+"STARS2")==1)?true:false;
			MonoSingleton<GameStateManager>.Instance.selectedWorld.stars3[i] = (PlayerPrefs.GetInt(userName+MonoSingleton<GameStateManager>.Instance.selectedWorld.name+i+"STARS3")==1)?true:false;	
		}
		
		if(PlayerPrefs.HasKey(userName+MonoSingleton<GameStateManager>.Instance.selectedWorld.name+"LU")){
			MonoSingleton<GameStateManager>.Instance.selectedWorld.levelsUnlocked = PlayerPrefs.GetInt(userName+MonoSingleton<GameStateManager>.Instance.selectedWorld.name+"LU");	
		}else{
			// A world never saved starts with one level unlocked.
			MonoSingleton<GameStateManager>.Instance.selectedWorld.levelsUnlocked = 1;
		}
	}
	public void Delete(){
		// Only the TD key and the selected world's star keys are deleted; the other keys this
		// class writes stay.
		PlayerPrefs.DeleteKey(userName+"TD");
		for(int i=0;i<MonoSingleton<GameStateManager>.Instance.selectedWorld.numOfLevels;i++){
			PlayerPrefs.DeleteKey(userName+MonoSingleton<GameStateManager>.Instance.selectedWorld.name+i+"STARS1");
			PlayerPrefs.DeleteKey(userName+MonoSingleton<GameStateManager>.Instance.selectedWorld.name+i+"STARS2");
			PlayerPrefs.DeleteKey(userName+MonoSingleton<GameStateManager>.Instance.selectedWorld.name+i+"STARS3");
		}
		MonoSingleton<GameStateManager>.Instance.totalDollars = 0;
		MonoSingleton<GameStateManager>.Instance.selectedWorld.levelsUnlocked = 1;
		MonoSingleton<GameStateManager>.Instance.dynamites = 0;
		// DestroyImmediate removes the object before the caller goes on.
		DestroyImmediate(gameObject);
	}
}
