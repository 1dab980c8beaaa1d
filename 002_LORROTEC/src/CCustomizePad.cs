/*
 * Empty subclass of the body-part base, holding only the inherited tier list.
 */
using UnityEngine;

public class  CCustomizePad : CCustomizeBodyPart 
{
}
