/*
 * Reads LevelData from levelData.xml, a path relative to the working directory, keeps it in
 * levelData and returns it.
 */
using UnityEngine;

using System.Xml;
using System.Xml.Serialization;

using System.IO;

public class XMLReader : MonoBehaviour {

    public LevelData levelData;

	public LevelData readLevelXML()
	{ 
		XmlSerializer serializer = new XmlSerializer(typeof(LevelData)); 

		Stream reader = new FileStream("levelData.xml", FileMode.Open);
		using (reader)
		{
			XmlReaderSettings settings = new XmlReaderSettings();
			// With DTDs prohibited, a DTD in the file makes reading throw; a null resolver fetches
			// no outside resources.
			settings.ProhibitDtd = true;
			settings.XmlResolver = null;
			levelData = serializer.Deserialize(XmlReader.Create(reader, settings)) as LevelData;
		}
		return levelData;
	}
}
