using UnityEngine;

/// <summary>
/// Adds no members; a distinct component type carrying the inherited tier list.
/// </summary>
public class  CCustomizeBeard : CCustomizeBodyPart 
{
}
