using UnityEngine;

/// <summary>
/// Empty subclass of the body-part base, holding only the inherited tier list.
/// </summary>
public class CCustomizeBody :  CCustomizeBodyPart 
{
}
