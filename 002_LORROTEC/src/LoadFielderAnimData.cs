/*
 * On Start, deserializes an XML list of FielderAnimationsData into m_items. The XML comes from the
 * assigned TextAsset, or from a Resources asset when none is assigned.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;

public class LoadFielderAnimData : MonoBehaviour {
	
	public TextAsset itemXMLFile;
	
	List<FielderAnimationsData> m_items;
	
	void loadItems()
	{	
		XmlSerializer serializer = new XmlSerializer(typeof(List<FielderAnimationsData>));
		
		using (StringReader reader = new StringReader(itemXMLFile.text))
		{
			// XmlSerializer throws if the root element does not match a List of
			// FielderAnimationsData.
			m_items = serializer.Deserialize(reader) as List<FielderAnimationsData>;
		}
	}

	// Use this for initialization
	void Start () {
		if(itemXMLFile == null) {
			// The path is relative to a Resources folder and has no file extension.
			itemXMLFile = Resources.Load("FielderAnimData/XML/FielderAnimData", typeof(TextAsset)) as TextAsset;
		}
		loadItems();
		for(int u=0; u<m_items.Count; u++) {
			
		}
		
	}
}
