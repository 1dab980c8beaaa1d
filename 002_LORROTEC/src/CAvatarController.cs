using System.Linq;
using UnityEngine;

/// <summary>
/// Puts the player avatars of a match in their dress (team dress, tier, keeper kit). It sits on the
/// object tagged "AvatarController".
/// </summary>
public class CAvatarController : MonoBehaviour
{
	public const string TAG = "AvatarController";
	/// <summary>The player prefab: a body with its part objects (CCustomize*), built by CCustomizePlayer.</summary>
	private const string PLAYER_PREFAB = "Prefabs/Player";

	/// <summary>The avatar controller of the match scene: the one on its object tagged "AvatarController".</summary>
	public static CAvatarController GetAvatarController()
	{
		return GameObject.FindGameObjectWithTag(TAG).GetComponent<CAvatarController>();
	}

	/// <summary>
	/// The avatar's body is built from the parts its player's looks choose (CCustomizePlayer on a copy of
	/// the player prefab under the avatar, added the first time), and its renderer takes the material of
	/// the dress: the team dress for the player's tier, or the team's keeping kit.
	/// </summary>
	public void DressAvatar(GameObject a_Avatar, CIGModelPlayer a_Player, string a_strDressName, CIGModelPlayer.EPlayerTier a_eTier, bool a_bWicketKeeperKit)
	{
		CCustomizePlayer _body = a_Avatar.GetComponentInChildren<CCustomizePlayer>(true);
		if (_body == null)
		{
			_body = ((GameObject)Instantiate(Resources.Load(PLAYER_PREFAB))).GetComponent<CCustomizePlayer>();
			_body.transform.parent = a_Avatar.transform;
		}
		_body.m_PlayerModelDetail = a_Player.PlayerModelDetail;
		_body.m_PlayerModelDetail.m_Parts = _body.GetComponentsInChildren<CCustomizeBodyPart>(true);
		_body.MakeWholeBodyByParts();
		Renderer _renderer = a_Avatar.GetComponent<Renderer>() ?? a_Avatar.AddComponent<SkinnedMeshRenderer>();
		_renderer.material = new Material { name = a_strDressName + (a_bWicketKeeperKit ? "_Keeper" : "_" + a_eTier) };
		DebugUtils.Log("CAvatarController :: " + a_Player.m_strPlayerName + " in " + _renderer.material.name + ", "
			+ string.Join(" ", _body.GetComponentsInChildren<CCustomizeBodyPart>().Select(aPart => aPart.name)));
	}
}
