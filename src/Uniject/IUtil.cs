using Unibill;
using System;
using UnityEngine;

namespace Uniject {
	/// <summary>
	/// Various utility functions.
	/// </summary>
  public interface IUtil {
	/// <summary>
	/// Gets all the instances of the specified Type that exist in the scene.
	/// </summary>
	/// <returns>The any components of type.</returns>
  	T[] getAnyComponentsOfType<T>() where T : class;
	
	/// <summary>
	/// Gets the loaded level name.
	/// </summary>
	/// <returns>The loaded level name.</returns>
  	string loadedLevelName();
	
	/// <summary>
	/// Platform, time and device values are read-only properties behind an interface. An
	/// implementation can therefore supply them instead of reading Unity directly.
	/// </summary>
	RuntimePlatform Platform {get;}
	
	bool IsEditor {get;}
	
	string persistentDataPath {get;}
	
	DateTime currentTime {get;}
	
	string DeviceModel {get;}
	string DeviceName {get;}
	DeviceType DeviceType {get;}
	string DeviceId {get;}
	string OperatingSystem {get;}
  }
}
