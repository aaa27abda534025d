/*
 * Saves and loads level settings as XML with XmlSerializer. Write serializes a LevelData to a
 * file. Read rebuilds one from a file, and ReadFromString from text. LevelData holds only public
 * fields, which the serializer reads and writes by name, and its parameterless constructor is what
 * deserialization calls.
 */
using UnityEngine;
using System.Xml;
using System.IO;
using System.Xml.Serialization;
using System.Text;

public static class xmlUtils{
	
	/// <summary>
	/// An empty prefix bound to an empty namespace keeps xsi and xsd declarations off the root
	/// element. The output has no XML declaration and is indented.
	/// </summary>
	public static void Write(LevelData levelData, string fileName){
		XmlSerializer ser = new XmlSerializer(typeof(LevelData));
		
		XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
		ns.Add(string.Empty, string.Empty);
		
		XmlWriterSettings settings = new XmlWriterSettings() { OmitXmlDeclaration = true, Indent = true };
		
		// Logs the persistent data folder, but the file goes to fileName as given.
		Debug.Log(Application.persistentDataPath);
		// File.Create replaces any existing file of that name.
		using(FileStream stream = File.Create(fileName)){
			using(XmlWriter writer = XmlWriter.Create(stream, settings)){
				ser.Serialize(writer, levelData, ns);
			}
		}
	}
	
	public static LevelData Read(string fileName){
		XmlSerializer ser = new XmlSerializer(typeof(LevelData));
		XmlReaderSettings readerSettings = new XmlReaderSettings();
		// No resolver, so external DTDs and entities are not fetched.
		readerSettings.XmlResolver = null;
		// FileMode.Open throws when the file does not exist.
		using(Stream reader = new FileStream(fileName, FileMode.Open)){
			using(XmlReader xmlReader = XmlReader.Create(reader, readerSettings)){
				return ser.Deserialize(xmlReader) as LevelData;
			}
		}
	}
	
	public static LevelData ReadFromString(string data){
		XmlSerializer ser = new XmlSerializer(typeof(LevelData));
		XmlReaderSettings readerSettings = new XmlReaderSettings();
		readerSettings.XmlResolver = null;
		// Text is encoded as UTF-8; null input is read as empty text.
		Stream reader = new MemoryStream(Encoding.UTF8.GetBytes(data ?? string.Empty));
		return ser.Deserialize(XmlReader.Create(reader, readerSettings)) as LevelData;
	}
}

/// <summary>
/// Plain level description whose public fields are what gets saved; each position list holds one
/// world point per placed object of that kind.
/// </summary>
public class LevelData{
	
	public Vector3 gridValue;
	public float size;
	public string diggingMaterial;
	
	public float wallHeight;
	public string wallMaterial;
	
	public System.Collections.Generic.List<Vector3> GoldPositions;
	
	public System.Collections.Generic.List<Vector3> MinePositions;
	
	public System.Collections.Generic.List<Vector3> DiamondPositions;
	
	public System.Collections.Generic.List<Vector3> ChestPositions;
	
	public System.Collections.Generic.List<Vector3> HurdlePositions;
	
	public System.Collections.Generic.List<Vector3> TreePositions;
	
	public System.Collections.Generic.List<Vector3> DeadTreePositions;
	
	public string skybox;
	public bool snow;
	public bool rain;
	
	public Color ambientColor;
	public Color dirLightColor;
	public float lightIntensity;
	public Vector3 lightDirection;
	
	public int dynamiteSpan;
	public int mineSpan;
	public int difficulty;
	
	public int skyboxRotation;
	
	public string groundMaterial;
	public string platformMaterial;
	
	/// <summary>
	/// Needed by XmlSerializer; every field keeps its default, so lists stay null until set.
	/// </summary>
	public LevelData(){
	
	}
	
	public LevelData(Vector3 gridValue, float size, string diggingMaterial,
		float wallHeight, string wallMaterial,
		System.Collections.Generic.List<Vector3> GoldPositions,
		System.Collections.Generic.List<Vector3> MinePositions,
		System.Collections.Generic.List<Vector3> DiamondPositions,
		System.Collections.Generic.List<Vector3> ChestPositions,
		System.Collections.Generic.List<Vector3> HurdlePositions,
		System.Collections.Generic.List<Vector3> TreePositions,
		System.Collections.Generic.List<Vector3> DeadTreePositions,
		string skybox, bool snow, bool rain,
		Color ambientColor, Color dirLightColor,
		float lightIntensity, Vector3 lightDirection,
		int dynamiteSpan, int mineSpan, int difficulty,
		int skyboxRotation,
		string groundMaterial, string platformMaterial
	){
		this.gridValue = gridValue;
		this.size = size;
		this.diggingMaterial = diggingMaterial;
		
		this.wallHeight = wallHeight;
		this.wallMaterial = wallMaterial;
		
		// The lists are stored by reference, so later changes to the caller's lists show up here.
		this.GoldPositions = GoldPositions;
		this.MinePositions = MinePositions;
		this.DiamondPositions = DiamondPositions;
		this.ChestPositions = ChestPositions;
		this.HurdlePositions = HurdlePositions;
		this.TreePositions = TreePositions;
		this.DeadTreePositions = DeadTreePositions;
		
		this.skybox = skybox;
		this.snow = snow;
		this.rain = rain;
		
		this.ambientColor = ambientColor;
		this.dirLightColor = dirLightColor;
		this.lightIntensity = lightIntensity;
		this.lightDirection = lightDirection;
		
		this.dynamiteSpan = dynamiteSpan;
		this.mineSpan = mineSpan;
		this.difficulty = difficulty;
		
		this.skyboxRotation = skyboxRotation;
		
		this.groundMaterial = groundMaterial;
		this.platformMaterial = platformMaterial;
	}
}
