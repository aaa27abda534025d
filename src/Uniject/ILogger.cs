using Unibill;

namespace Uniject {
	/// <summary>
	/// Injectable interface wrapping Debug.Log.
	/// You should not implement this interface directly, as the basic UnityEngine.Debug.Log method
	/// is not available on background threads. You may wish to change your logging implementation.
	/// </summary>
  	public interface ILogger {
  		/// <summary>
  		/// Logs a message.
  		/// </summary>
  		void Log(string message);
  		
  		/// <summary>
  		/// Logs a formatted message.
  		/// </summary>
  		void Log(string message, params object[] formatArgs);
  		
  		/// <summary>
  		/// Logs a formatted warning message.
  		/// </summary>
  		void LogWarning(string message, params object[] formatArgs);
  		
  		/// <summary>
  		/// Logs a formatted error message.
  		/// </summary>
 		void LogError(string message, params object[] formatArgs);
  		/// <summary>
  		/// Gets or sets the log prefix. The prefix is applied to all logging functions.
  		/// </summary>
 		string prefix {get;set;}
 		
  	}
}
