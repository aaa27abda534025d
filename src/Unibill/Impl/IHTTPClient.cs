/*
 * Sends an HTTP POST to a URL with any number of parameters.
 */
using Unibill;
using Uniject;

namespace Unibill.Impl {		
  public interface IHTTPClient {	
  	void doPost(string url, params PostParameter[] parameters);  
  }
}
