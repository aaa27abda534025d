/*
 * Key-value storage of ints and strings, where each getter also takes a default value.
 */
using Unibill;
using Uniject;

namespace Uniject {
	/// <summary>
	/// Persistant data storage.
	/// </summary>
  public interface IStorage {
  	int GetInt(string key, int defaultValue);
  	void SetInt(string key, int value);
    string GetString(string key, string defaultValue);
  	void SetString(string key, string val);
  }
}
