using UnityEngine;

/// <summary>
/// The bar at the top of the main menu, store and achievements pages: the player's gold, silver (dust)
/// and inventory count. A purchase first plays a short pulse on the icon that changed; the label takes
/// the new value when the pulse is half done (the Half...Done calls), so the number changes while the
/// icon is at its largest.
/// </summary>
public class CTopBarScript : MonoBehaviour
{
	#region PUBLIC_VARIABLES

	public UILabel m_GoldLabel;
	public UILabel m_SilverLabel;
	public UILabel m_InventoryCountLabel;

	/// <summary>
	/// The icons that pulse when their value changes.
	/// </summary>
	public GameObject m_GoldIcon;
	public GameObject m_SilverIcon;
	public GameObject m_InventoryIcon;

	/// <summary>
	/// Time in seconds for each half of a pulse (grow, then shrink back).
	/// </summary>
	public float m_PulseHalfTime = 0.15f;

	/// <summary>
	/// Scale of an icon at the height of its pulse.
	/// </summary>
	public float m_PulseScale = 1.3f;

	#endregion

	#region DATA_MEMBERS

	private bool m_RefreshInventoryOnPulse = false;

	#endregion

	#region METHODS

	/// <summary>
	/// Shows the player's current gold, silver and inventory count. A page that opens the bar afresh
	/// passes true, so an icon left mid-pulse by a purchase on another page is put back at rest.
	/// </summary>
	public void UpdateTopBar(bool a_ResetIcons = false)
	{
		if (a_ResetIcons)
		{
			ResetIcon(m_GoldIcon);
			ResetIcon(m_SilverIcon);
			ResetIcon(m_InventoryIcon);
		}

		if (CUserInventory.Instance == null || CUserInventory.Instance.UserProfile == null)
		{
			DebugUtils.Warning("CTopBarScript.UpdateTopBar : no user inventory yet");
			return;
		}

		InitialiseGoldAndDust(CUserInventory.Instance.UserProfile.Gold, CUserInventory.Instance.UserProfile.Dust);
		InitialiseInventryCount(CUserInventory.Instance.GetInventoryItemCount(), CUserInventory.Instance.GetInventorySlots());
	}

	/// <summary>
	/// Called by the main menu once its data is set up; from then on the bar shows live values.
	/// </summary>
	public void StartAfterMainMenuIsInitialized()
	{
		UpdateTopBar(true);
	}

	public void InitialiseGoldAndDust(int a_Gold, int a_Dust)
	{
		DebugUtils.Log("CTopBarScript : gold " + a_Gold + ", silver " + a_Dust);
		if (m_GoldLabel != null)
		{
			m_GoldLabel.text = a_Gold.ToString();
		}
		if (m_SilverLabel != null)
		{
			m_SilverLabel.text = a_Dust.ToString();
		}
	}

	/// <summary>
	/// Shows the inventory as "cards held/slots".
	/// </summary>
	public void InitialiseInventryCount(int a_ItemCount, int a_SlotCount)
	{
		DebugUtils.Log("CTopBarScript : cards " + a_ItemCount + "/" + a_SlotCount);
		if (m_InventoryCountLabel != null)
		{
			m_InventoryCountLabel.text = a_ItemCount + "/" + a_SlotCount;
		}
	}

	#endregion

	#region ANIMATIONS

	public void StartGoldAnimation()
	{
		StartPulse(m_GoldIcon, GoldGlowAnimationHalfDone);
	}

	/// <summary>
	/// Middle of the gold pulse: the gold label takes the profile's gold and the icon shrinks back.
	/// </summary>
	public void GoldGlowAnimationHalfDone()
	{
		if (CUserInventory.Instance != null && CUserInventory.Instance.UserProfile != null && m_GoldLabel != null)
		{
			m_GoldLabel.text = CUserInventory.Instance.UserProfile.Gold.ToString();
		}
		EndPulse(m_GoldIcon, GoldGlowAnimationHalfDone);
	}

	public void StartSilverAnimation()
	{
		StartPulse(m_SilverIcon, SilverCoinHalfAnimationDone);
	}

	/// <summary>
	/// Middle of the silver pulse: the silver label takes the profile's dust and the icon shrinks back.
	/// </summary>
	public void SilverCoinHalfAnimationDone()
	{
		if (CUserInventory.Instance != null && CUserInventory.Instance.UserProfile != null && m_SilverLabel != null)
		{
			m_SilverLabel.text = CUserInventory.Instance.UserProfile.Dust.ToString();
		}
		EndPulse(m_SilverIcon, SilverCoinHalfAnimationDone);
	}

	/// <summary>
	/// Pulses the inventory icon. With a_RefreshCount the count label is read from the inventory at the
	/// middle of the pulse (a card was bought); without it the caller sets the count itself
	/// (InitialiseInventryCount), as after buying slots.
	/// </summary>
	public void StartInventorySlotAnimation(bool a_RefreshCount = false)
	{
		m_RefreshInventoryOnPulse = a_RefreshCount;
		StartPulse(m_InventoryIcon, InventorySlotHalfAnimationDone);
	}

	private void InventorySlotHalfAnimationDone()
	{
		if (m_RefreshInventoryOnPulse && CUserInventory.Instance != null)
		{
			InitialiseInventryCount(CUserInventory.Instance.GetInventoryItemCount(), CUserInventory.Instance.GetInventorySlots());
		}
		m_RefreshInventoryOnPulse = false;
		EndPulse(m_InventoryIcon, InventorySlotHalfAnimationDone);
	}

	/// <summary>
	/// Grows the icon; a_HalfDone runs when it is fully grown. Without an icon a_HalfDone runs at once.
	/// </summary>
	private void StartPulse(GameObject a_Icon, EventDelegate.Callback a_HalfDone)
	{
		if (a_Icon == null)
		{
			a_HalfDone();
			return;
		}
		TweenScale t_Tween = TweenScale.Begin(a_Icon, m_PulseHalfTime, new Vector3(m_PulseScale, m_PulseScale, 1f));
		EventDelegate.Add(t_Tween.onFinished, a_HalfDone, true);
	}

	/// <summary>
	/// Shrinks the icon back to its rest scale. A half-done call made by hand (before the grow ended)
	/// drops the pending one, so the label is not set twice.
	/// </summary>
	private void EndPulse(GameObject a_Icon, EventDelegate.Callback a_HalfDone)
	{
		if (a_Icon == null)
		{
			return;
		}
		TweenScale t_Tween = a_Icon.GetComponent<TweenScale>();
		if (t_Tween != null)
		{
			t_Tween.RemoveOnFinished(new EventDelegate(a_HalfDone));
		}
		TweenScale.Begin(a_Icon, m_PulseHalfTime, Vector3.one);
	}

	private void ResetIcon(GameObject a_Icon)
	{
		if (a_Icon == null)
		{
			return;
		}
		TweenScale t_Tween = a_Icon.GetComponent<TweenScale>();
		if (t_Tween != null)
		{
			t_Tween.onFinished.Clear();
			t_Tween.enabled = false;
		}
		a_Icon.transform.localScale = Vector3.one;
	}

	#endregion
}
