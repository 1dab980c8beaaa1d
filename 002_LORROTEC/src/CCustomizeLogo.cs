/*
 * Adds no members; a distinct component type with the inherited tier list.
 */
using UnityEngine;

public class  CCustomizeLogo : CCustomizeBodyPart 
{
}
