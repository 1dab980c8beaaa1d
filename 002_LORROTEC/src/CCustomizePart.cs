/*
 * Serializable entry tying a player tier to a mesh, three textures and a shader name.
 */
using UnityEngine;
[System.Serializable]
public class CCustomizePart 
{
	public CIGModelPlayer.EPlayerTier m_PlayerTier;
	public Mesh m_Mesh;
	public Texture m_Texture;
	public Texture m_NormalMapTexture;
	public Texture m_MatcapTexture;
	public string m_ShaderName;
}
