/*
 * Tells whether the device seems to reach the internet. Carrier data counts as offline while
 * allowCarrierDataNetwork is false. On local network it pings pingAddress and blocks the calling
 * thread, polling for up to two seconds until the ping finishes.
 */
using UnityEngine;
using System;

public static class InternetChecker
{
	const bool allowCarrierDataNetwork = false;
	static readonly string pingAddress = Environment.GetEnvironmentVariable("PING_ADDRESS") ?? "8.8.8.8"; // Google Public DNS server unless PING_ADDRESS names another
	const float waitingTime = 300.0f;
	
	static Ping ping;
	
	 public static bool checkConnection(){
		  bool internetPossiblyAvailable;
		  switch (Application.internetReachability)
		  {
		    case NetworkReachability.ReachableViaLocalAreaNetwork:
		       internetPossiblyAvailable = true;
		        break;
		    case NetworkReachability.ReachableViaCarrierDataNetwork:
		        internetPossiblyAvailable = allowCarrierDataNetwork;
		        break;
		    default:
		        internetPossiblyAvailable = false;
		        break;
		  }
		  if (!internetPossiblyAvailable)
		  {
		   return false;
		  }
		  ping = new Ping(pingAddress);
		  var startTime = DateTime.UtcNow;
		  // Busy loop on the calling thread: it returns true as soon as the ping is done and false
		  // once two seconds pass.
		  while (DateTime.UtcNow - startTime < TimeSpan.FromSeconds(2)){
		   if (ping.isDone) {
				return true;
			}
		  }
		  return false;
	}
}
