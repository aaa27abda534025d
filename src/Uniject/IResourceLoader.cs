using Unibill;
using System.IO;
using Uniject;

namespace Uniject {
	/// <summary>
	/// Loads data out of the home directory where
	/// the Unibill configuration is installed.
	/// </summary>
  public interface IResourceLoader {
	
	/// <summary>
	/// Opens a text file relative to the Unibill installation directory.
	/// </summary>
	/// <returns>The text file.</returns>
	/// <param name="path">Path. This should be relative to the Unibill root directory.</param>
  	TextReader openTextFile(string path);
  }
}
