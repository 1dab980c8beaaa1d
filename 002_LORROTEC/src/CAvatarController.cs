using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Dresses the player avatars of a match. It sits on the object tagged "AvatarController" and
/// remembers, per avatar, the outfit it put on (team dress, tier, keeper kit), which is what the
/// avatar shows.
/// </summary>
public class CAvatarController : MonoBehaviour
{
	public const string TAG = "AvatarController";

	/// <summary>What one avatar wears.</summary>
	public class COutfit
	{
		public string m_strDressName;
		public CIGModelPlayer.EPlayerTier m_eTier;
		public bool m_bWicketKeeperKit;
		public int m_iPlayerID;
	}

	private readonly Dictionary<GameObject, COutfit> m_DictOutfits = new Dictionary<GameObject, COutfit>();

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

	public void DressAvatar(GameObject a_Avatar, CIGModelPlayer a_Player, string a_strDressName, CIGModelPlayer.EPlayerTier a_eTier, bool a_bWicketKeeperKit)
	{
		if (a_Avatar == null)
		{
			return;
		}
		COutfit _outfit = new COutfit();
		_outfit.m_strDressName = a_strDressName;
		_outfit.m_eTier = a_eTier;
		_outfit.m_bWicketKeeperKit = a_bWicketKeeperKit;
		_outfit.m_iPlayerID = a_Player != null ? a_Player.m_iID : -1;
		m_DictOutfits[a_Avatar] = _outfit;
	}

	/// <summary>The outfit of a_Avatar, null when it was never dressed.</summary>
	public COutfit GetOutfit(GameObject a_Avatar)
	{
		COutfit _outfit;
		m_DictOutfits.TryGetValue(a_Avatar, out _outfit);
		return _outfit;
	}
}
