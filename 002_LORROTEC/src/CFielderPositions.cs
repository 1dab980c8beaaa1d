/*
 * Two empty classes; CFielderPositionData binds to the FieldingData XML root.
 */
using UnityEngine;
using System.Xml.Serialization;

public class CFielderPositions {
}

[XmlRoot("FieldingData")]
public class CFielderPositionData
{
	
}
