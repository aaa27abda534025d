/*
 * Serializable record of what a chest holds: reward kind, amount and message, all set by the
 * constructor.
 */
using UnityEngine;

[System.Serializable]
public class ChestContents{
	
	public enum contentTypes {
		Dynamites,
		Gold
	}
	
	public contentTypes contents;
	public int amount;
	public string message;
	
	public ChestContents(contentTypes _contents, int _amount, string _msg){
		contents = _contents;
		amount = _amount;
		message = _msg;
	}
}
