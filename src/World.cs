/*
 * Serializable progress record for one world: level count, how many levels are open, three star
 * flags per level and a minimum gold value per level.
 */
using UnityEngine;

[System.Serializable]
public class World {
	public int index;
	public string name;
	public int numOfLevels;
	public int levelsUnlocked;
	public bool[] stars1, stars2, stars3; 
	public int[] minGoldToWin;

	public World(string name, int numOfLevels, int index)
	{
		this.name = name;
		this.numOfLevels = numOfLevels;
		this.index = index;

		// The first level always starts open.
		levelsUnlocked = 1;
		
		this.stars1 = new bool[numOfLevels];
		this.stars2 = new bool[numOfLevels];
		this.stars3 = new bool[numOfLevels];
		this.minGoldToWin = new int[numOfLevels];
		
		for(int i=0;i<stars1.Length;i++)
		{
			//assigns all values to false
			stars1[i] = false;
			stars2[i] = false;
			stars3[i] = false;	
		}
	}

	public int unlockLevel()
	{
		// Raises the open count by one and returns it, capped at numOfLevels; e.g. with 5 levels
		// and 5 open, it stays 5.
		if(levelsUnlocked<numOfLevels)
			return levelsUnlocked+=1;
		else
			return levelsUnlocked;
	}
}
