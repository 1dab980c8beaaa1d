using UnityEngine;

/// <summary>
/// Puts the player avatars of a match in their dress (team dress, tier, keeper kit). It sits on the
/// object tagged "AvatarController".
/// </summary>
public class CAvatarController : MonoBehaviour
{
	public const string TAG = "AvatarController";

	/// <summary>The avatar controller of the match scene: the one on its object tagged "AvatarController".</summary>
	public static CAvatarController GetAvatarController()
	{
		return GameObject.FindGameObjectWithTag(TAG).GetComponent<CAvatarController>();
	}

	/// <summary>
	/// The avatar's renderer takes the material of the dress: the team dress for the player's tier, or
	/// the team's keeping kit.
	/// </summary>
	public void DressAvatar(GameObject a_Avatar, CIGModelPlayer a_Player, string a_strDressName, CIGModelPlayer.EPlayerTier a_eTier, bool a_bWicketKeeperKit)
	{
		Renderer _renderer = a_Avatar.GetComponent<Renderer>() ?? a_Avatar.AddComponent<SkinnedMeshRenderer>();
		_renderer.material = new Material { name = a_strDressName + (a_bWicketKeeperKit ? "_Keeper" : "_" + a_eTier) };
	}
}
