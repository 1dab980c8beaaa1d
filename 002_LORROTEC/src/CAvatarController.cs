using UnityEngine;

/// <summary>
/// Puts the player avatars of a match in their dress (team dress, tier, keeper kit). It sits on the
/// object tagged "AvatarController".
/// </summary>
public class CAvatarController : MonoBehaviour
{
	public const string TAG = "AvatarController";

	/// <summary>
	/// The avatar controller of the loaded scenes: the one on the object tagged "AvatarController",
	/// made (with its tag) when there is none yet, since the avatars look for it by that tag.
	/// </summary>
	public static CAvatarController GetAvatarController()
	{
		GameObject _object = GameObject.FindGameObjectWithTag(TAG);
		if (_object == null)
		{
			_object = new GameObject(TAG);
			_object.tag = TAG;
		}
		CAvatarController _controller = _object.GetComponent<CAvatarController>();
		if (_controller == null)
		{
			_controller = _object.AddComponent<CAvatarController>();
		}
		return _controller;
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
