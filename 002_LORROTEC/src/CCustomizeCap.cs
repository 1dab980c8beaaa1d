/*
 * Adds no members of its own; only the base tier list.
 */
using UnityEngine;
public class CCustomizeCap : CCustomizeBodyPart 
{
}
