/*
 * Holds one video's title, page URL, attributes and thumbnails in a shape XmlSerializer can write:
 * the three string fields become XML attributes, the two lists become wrapped element arrays, and
 * the ignored fields and the private thumbnail cursor stay out of the XML.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.Drawing;

public sealed class VideoItem
{
    [System.Xml.Serialization.XmlAttributeAttribute("Website")]       
    public String Website;

    [System.Xml.Serialization.XmlAttributeAttribute("Title")]
    public String Title;

    [System.Xml.Serialization.XmlAttributeAttribute("VideoPageURL")]
    public String VideoPageURL;

    [System.Xml.Serialization.XmlIgnoreAttribute]          //to exclude this variable from serializing
    public String DetailText = String.Empty;

    [System.Xml.Serialization.XmlIgnoreAttribute]
    public String Subtitle;

    [System.Xml.Serialization.XmlIgnoreAttribute]
    public String Caption;

    [XmlArrayAttribute("Attributes")]
    [XmlArrayItemAttribute("Attribute", typeof(NamedValue))]       //define the array object name and the object type
    public  List<NamedValue> Attributes= new List<NamedValue>();

    [XmlArrayAttribute("Thumbnails")]
    [XmlArrayItemAttribute("Thumbnail", typeof(Thumbnail))]
    public  List<Thumbnail> Thumbnails=new List<Thumbnail>();

    /// <summary>
    /// Cursor for NextThumbnailImage; starts at 0, which the first call steps past.
    /// </summary>
    private int thumbnailIndex;

    public void AddAttribute(String _name, String _value)
    {
        Attributes.Add(new NamedValue(_name, _value));
    }

    /// <summary>
    /// Compares ids case-insensitively and returns the first match's Value, or an empty string when
    /// nothing matches.
    /// </summary>
    public String GetAttributeValue(String _name)
    {
        String value = String.Empty;
        foreach (NamedValue attribute in Attributes)
        {
            if (attribute.Id.ToLower() == _name.ToLower())
            {
                value = attribute.Value;
                break;
            }
        }
        return value;
    }
   
    public Image GetFirstThumbnailImage()
    {
        Image img = null;
        if (GetThumbnails().Count > 0)
        {
            img=Thumbnails[0].GetImage();
        }
        return img;
    }

    public List<Thumbnail> GetThumbnails()
    {
        return Thumbnails;
    }

    /// <summary>
    /// Replaces the list without resetting the cursor; an out-of-range cursor wraps to 0 on the
    /// next NextThumbnailImage call.
    /// </summary>
    public void SetThumbnails(List<Thumbnail> _thumbnails)
    {
        Thumbnails = _thumbnails;
    }

    /// <summary>
    /// Advances before reading and wraps to 0 at the end: with three thumbnails, successive calls
    /// use indexes 1, 2, 0, 1; returns null for an empty list.
    /// </summary>
    public Image NextThumbnailImage()
    {
        thumbnailIndex = thumbnailIndex + 1;
        if (thumbnailIndex >= GetThumbnails().Count)
        {
            thumbnailIndex = 0;
        }
        if (GetThumbnails().Count == 0)
            return null;
        return GetThumbnails()[thumbnailIndex].GetImage();
    }

    /// <summary>
    /// XmlSerializer needs this parameterless constructor to create instances.
    /// </summary>
    public VideoItem()
    {
    }

    public VideoItem(String _title, String _thumbnailUrl, String _videoPageURL)
    {
        Thumbnails.Add(new Thumbnail(_thumbnailUrl));
        this.Title = _title;
        this.VideoPageURL = _videoPageURL;
    }
}
