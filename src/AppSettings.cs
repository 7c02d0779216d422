using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Xml.Serialization;

/// <summary>
/// The program's settings: Id/Value pairs kept in Settings.xml beside the program, read on first
/// use and written by Save.
/// </summary>
public sealed class AppSettings
{
    private static AppSettings instance;
    private XmlSerializer serializer = new XmlSerializer(typeof(List<NamedValue>), new XmlRootAttribute("Settings"));
    private List<NamedValue> values = new List<NamedValue>();

    /// <summary>
    /// The program's folder, ending with a separator.
    /// </summary>
    public string ProductPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + Path.DirectorySeparatorChar;

    /// <summary>
    /// Blank placeholders: MissingThumbnail for a thumbnail that could not be loaded, EmptyThumbnail
    /// for one with no address.
    /// </summary>
    public Image MissingThumbnail = new Bitmap(1, 1);
    public Image EmptyThumbnail = new Bitmap(1, 1);

    private AppSettings()
    {
        if (File.Exists(ProductPath + "Settings.xml"))
        {
            using (StreamReader reader = new StreamReader(ProductPath + "Settings.xml"))
            {
                values = (List<NamedValue>)serializer.Deserialize(reader);
            }
        }
    }

    public static AppSettings GetInstance()
    {
        if (instance == null)
        {
            instance = new AppSettings();
        }
        return instance;
    }

    /// <summary>
    /// The folder for downloads and logs: the chosen log folder, or the program's folder.
    /// </summary>
    public string DataFolder
    {
        get
        {
            string folder = GetValue("LogFileLocation");
            return folder == string.Empty ? ProductPath : folder;
        }
    }

    public string GetValue(string key)
    {
        foreach (NamedValue value in values)
        {
            if (value.Id == key)
            {
                return value.Value;
            }
        }
        return string.Empty;
    }

    public void SetValue(string key, string value)
    {
        foreach (NamedValue entry in values)
        {
            if (entry.Id == key)
            {
                entry.Value = value;
                return;
            }
        }
        values.Add(new NamedValue(key, value));
    }

    public void Save()
    {
        using (StreamWriter writer = new StreamWriter(ProductPath + "Settings.xml"))
        {
            serializer.Serialize(writer, values);
        }
    }

    public string GetModeleAppareil()
    {
        return Environment.MachineName;
    }
}
