/*
 * Stores a named list of VideoItem previews as XML, one file per name in a Favorites folder beside
 * the running assembly. The name is written as an attribute on the root element, while size exists
 * only in memory and is set by Load from the file length. AddPreview tags a preview with its site
 * name and adds it only if it is not already present. Save creates the folder and writes the file,
 * and Load reads it back into a new object.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using System.Reflection;

namespace SYTANO.WebSiteUtil
{
    [XmlRoot("Favorites")]
    public class FavoriteXml
    {
        [XmlArray("Previews"),XmlArrayItem("Preview", typeof(VideoItem))]
        public List<VideoItem> Previews = new List<VideoItem>();

        [XmlAttribute("Name")]
        public string name = string.Empty;

        [XmlIgnore]
        public string size = string.Empty;

        XmlSerializer serializer = new XmlSerializer(typeof(FavoriteXml));
        public static string Folder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\Favorites\\";
        /// <summary>
        /// Each instance copies the static folder path when it is constructed.
        /// </summary>
        string path = Folder;

        public FavoriteXml()
        {
        }

        public FavoriteXml(string name)
        {
            this.name = name;
        }

        public void AddPreview(VideoItem preview, SourceBase website)
        {
            // Website is set before the Contains check, so an already present preview is still
            // tagged; whether it counts as present depends on how VideoItem defines equality.
            preview.Website = website.name;

            if (!Previews.Contains(preview))
                Previews.Add(preview);
        }
        public void Save()
        {
            Directory.CreateDirectory(path);
            TextWriter writer = new StreamWriter(path + name + ".xml");
            serializer.Serialize(writer, this);
            writer.Close();
        }
        public FavoriteXml Load()
        {
            FavoriteXml xml = this;
            TextReader reader = null;
            try
            {
                reader = new StreamReader(path + name + ".xml");
				FileInfo info = new FileInfo(path + name + ".xml");
                // Size counts 1000 bytes per kilobyte, so a 2560 byte file gives 2.56, shown as
                // 2.56 kb.
                decimal kbSize = (decimal)info.Length / 1000;
				size = kbSize.ToString("0.00 kb");
                xml = (FavoriteXml)serializer.Deserialize(reader);
                // size is ignored by the serializer, so it is copied onto the loaded object; if
                // loading fails, the returned instance already holds the size set above.
                xml.size = size;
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
