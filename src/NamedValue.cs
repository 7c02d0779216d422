/*
 * Holds an id, display value and alias as XML attributes for serialization; ToString returns only
 * the value, so list controls display it.
 */
using System.Xml;
using System.Xml.Serialization;

public sealed class NamedValue {
    [XmlAttribute("Id")]
    public string Id;
    [XmlAttribute("Value")]
    public string Value;
    [XmlAttribute("Alias")]
    public string Alias;
    public NamedValue() { }
    /// <summary>
    /// Alias defaults to the empty string rather than null when no alias is given.
    /// </summary>
    public NamedValue(string id, string value) {
        Id = id;
        Value = value;
        Alias = string.Empty;
    }
    public NamedValue(string id, string value, string alias) {
        Id = id;
        Value = value;
        Alias = alias;
    }
    public override string ToString() {
        return Value;
    }
}
