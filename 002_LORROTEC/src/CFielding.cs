/*
 * An XML-serializable record whose id, nm and pos1 to pos9 fields map to same-named attributes of
 * its element, each kept as a raw string.
 */
using System.Xml.Serialization;

public class CFielding {
	
	[XmlAttribute("id")]
	public string id;
	
	[XmlAttribute("nm")]
	public string nm;
	
	[XmlAttribute("pos1")]
	public string pos1;
	
	[XmlAttribute("pos2")]
	public string pos2;
	
	[XmlAttribute("pos3")]
	public string pos3;
	
	[XmlAttribute("pos4")]
	public string pos4;
	
	[XmlAttribute("pos5")]
	public string pos5;
	
	[XmlAttribute("pos6")]
	public string pos6;
	
	[XmlAttribute("pos7")]
	public string pos7;
	
	[XmlAttribute("pos8")]
	public string pos8;
	
	[XmlAttribute("pos9")]
	public string pos9;

};
