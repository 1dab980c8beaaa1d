/*
 * Empty subclass of the body-part base; it inherits only the tier list.
 */
using UnityEngine;

public class CCustomizeBat : CCustomizeBodyPart 
{
}
