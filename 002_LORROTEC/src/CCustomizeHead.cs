/*
 * Adds no members of its own; only the base tier list applies.
 */
using UnityEngine;

public class  CCustomizeHead : CCustomizeBodyPart 
{
}
