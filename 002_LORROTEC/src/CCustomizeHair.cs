/*
 * Empty subclass of the body-part base, carrying just the inherited tier list.
 */
using UnityEngine;

public class  CCustomizeHair : CCustomizeBodyPart 
{
}
