/*
 * Adds no members; a separate component type with the inherited tier list.
 */
using UnityEngine;

public class  CCustomizeGoggles : CCustomizeBodyPart 
{
}
