/*
 * Plain data holder for one stadium: ID, location, name and image name.
 */
using UnityEngine;

// Idnividual stadium structure
public class CStadium {
	
	public int 		m_iID;
	public string	m_strStadiumLocation;
	public string	m_strStadiumName;
	public string	m_strStadiumImageName;
	
	// Constructor.
	public CStadium () {
		
	}
}
