using System.IO;
using System.Xml.Serialization;
using UnityEngine;

public static class FileSerializer
{
	// Reads the TextAsset at that path of the build's resources as XML.
	public static T LoadFromBuild<T>(string path)
	{
		TextAsset asset = Resources.Load(path) as TextAsset;
		return (T)new XmlSerializer(typeof(T)).Deserialize(new StringReader(asset.text));
	}
}
