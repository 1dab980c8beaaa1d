/*
 * Serialized list of per-tier part entries inherited by every body-part subclass.
 */
using System.Collections.Generic;
using UnityEngine;

public class CCustomizeBodyPart :  CObjectBehaviour
{
	public List<CCustomizePart> m_lstOfTier; 
}
