/*
 * Keeps a list of VideoItem previews and a parallel list of file names, and stores both as XML in
 * a Downloads.xml file beside the running assembly. AddPreview appends to both lists, Save writes
 * the whole object, and Load returns a freshly deserialized object rather than filling the
 * instance it is called on.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;
using System.Reflection;

namespace SYTANO.WebSiteUtil
{
	[XmlRoot("Downloads")]
	public class DownloadXml
	{
		[XmlArray("Previews"),XmlArrayItem("Preview", typeof(VideoItem))]
		public List<VideoItem> Previews = new List<VideoItem>();

		[XmlArray("Files"), XmlArrayItem("File", typeof(string))]
		public List<string> Files = new List<string>();

		/// <summary>
		/// Private fields are not serialized, so the serializer and path never appear in the XML.
		/// </summary>
		XmlSerializer serializer = new XmlSerializer(typeof(DownloadXml));
		string path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\Downloads.xml";

		public DownloadXml()
		{
		}

		public void AddPreview(VideoItem preview,string fileName)
		{
			Previews.Add(preview);
			// Both lists grow together, so the file name at each index belongs to the preview at
			// the same index.
			Files.Add(fileName);
		}

		public void Save()
		{
			// With no previews nothing is written, so any earlier Downloads.xml stays as it was.
			if (Previews.Count == 0)
				return;

			TextWriter writer = new StreamWriter(path);
			serializer.Serialize(writer, this);
			writer.Close();
		}
		public DownloadXml Load()
		{
			DownloadXml xml = this;
			TextReader reader = null;
			try
			{	
				reader = new StreamReader(path);
				// If the file is missing or unreadable, the exception is swallowed and the calling
				// instance is returned instead.
				xml = (DownloadXml)serializer.Deserialize(reader);
			}
			catch (Exception)
			{
			}
			finally
			{
				if (reader != null)
					reader.Close();
			}
			return xml;
		}
	}
}
