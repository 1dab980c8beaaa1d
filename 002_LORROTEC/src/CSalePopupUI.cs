/*
 * Builds a sale popup from the SalePopup offer data, shows a countdown to the sale's end and
 * grants whatever a completed store purchase paid for. Instantiations runs first: it loads the
 * store tab data, makes sure each offer has a saved "index,flag" record, and creates one grid
 * child per shown offer, named by its index. OnItemPurchased later uses that index to find the
 * offer's record and its grid child, so both must stay in the same order as
 * SalePopup.Instance.Offers. LateUpdate refreshes the timer every frame from the end time parsed
 * during setup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CSalePopupUI : CUIPage
{
	#region PUBLIC_VARIABLES

	public UILabel HeaderText;
	public UILabel SubHeaderText;
	public UILabel DisclaimerText;
	public UILabel StarBurstText;
	public UILabel TimerText;
	public GameObject m_Grid;
	public GameObject m_GridItem;
	public List<CTabValues> m_TabValueList = new List<CTabValues>();

	#endregion


	#region DATA_MEMBERS

	CTabValues m_TabValues;
	CStoreUIValues m_StoreUIValue = new CStoreUIValues();

	public static CSalePopupUI Instance;

	List<IAPProduct> temperoryList;
	List<IAPProduct> m_productList_IAP;
	/// <summary>
	/// Default cap on shown offers; Instantiations replaces it with
	/// SalePopup.Instance.NumberOfSaleItems before any grid item is built.
	/// </summary>
	int NUMBER_OF_ITEMS_SUPPORTED_ON_SALES_UI = 3;
	/// <summary>
	/// Static, so it is shared by every instance; OnCloseButtonClicked resets it to 0.
	/// </summary>
	public static int ImageCount;
	/// <summary>
	/// Sale end time parsed from SalePopup.Instance.EndTime; LateUpdate converts it to UTC before
	/// asking for the time left.
	/// </summary>
	DateTime m_RefreshDate;

	#endregion


	#region DELEGATES_AND_EVENTS



	#endregion



	#region Initialize

	/// <summary>
	/// Only the first page to initialize becomes the static Instance; later ones leave it
	/// unchanged.
	/// </summary>
	public override void Initialize()
	{

		if (Instance == null)
		{
			Instance = this;
		}
		base.Initialize();
	}

	public override void Instantiations()
	{
		// When the state machine holds no store data, a fresh CStoreUIValues is filled from
		// ReadFromFile and used locally.
		m_StoreUIValue = GameFSM.m_StoreUIValue;
		if (m_StoreUIValue == null)
		{
			CStoreUIValues storeUiValue = new CStoreUIValues();
			CGameFSM.Instance.m_StoreUIValue = new CStoreUIValues();
			storeUiValue.m_TabList = CGameFSM.Instance.m_StoreUIValue.ReadFromFile(string.Empty);
			m_StoreUIValue = storeUiValue;
		}

		// Tabs are sorted by m_TabOrderNo and each non-empty tab's contents by m_ItemOrderNo, so
		// later reads see them in display order.
		m_TabValueList = m_StoreUIValue.m_TabList.OrderBy(x => x.m_TabOrderNo).ToList();

		for (int i = 0; i < m_TabValueList.Count; i++)
		{
			if (m_TabValueList[i].m_Contents.Count > 0)
				m_TabValueList[i].m_Contents = m_TabValueList[i].m_Contents.OrderBy(x => x.m_ItemOrderNo).ToList();
		}

		NUMBER_OF_ITEMS_SUPPORTED_ON_SALES_UI = SalePopup.Instance.NumberOfSaleItems;
		HeaderText.text = SalePopup.Instance.HeaderText.ToUpper();
		SubHeaderText.text = SalePopup.Instance.SubHeaderText;
		DisclaimerText.text = SalePopup.Instance.DisclaimerText;
		StarBurstText.text = SalePopup.Instance.StarBurstTextOnTopBar;
		m_RefreshDate = DateTime.Parse(SalePopup.Instance.EndTime);
		// Pads the saved sale records so every offer index has one, adding "i,0" for each missing
		// index. Both grid setup and OnItemPurchased read OfferItems[i] by the same index, so this
		// must run before them.
		for (int i = 0; i < SalePopup.Instance.Offers.Count; i++)
		{
			if (i > Singleton<CUserInventory>.Instance.OfferDataSales.OfferItems.Count - 1)
			{
				Singleton<CUserInventory>.Instance.OfferDataSales.AddItem(i + "," + 0);
			}
		}
		// Shown count is 1 when only the first item is shown as an image, otherwise the smaller of
		// the offer count and the cap; for example, a cap of 3 with 2 offers shows 2 items.
		int itemsToShow = NUMBER_OF_ITEMS_SUPPORTED_ON_SALES_UI;
		if (SalePopup.Instance.ShowOnlyFirstItemAsImage)
		{
			itemsToShow = 1;
		}
		else if (SalePopup.Instance.Offers.Count < NUMBER_OF_ITEMS_SUPPORTED_ON_SALES_UI)
		{
			itemsToShow = SalePopup.Instance.Offers.Count;
		}
		for (int i = 0; i < itemsToShow; i++)
		{
			Transform tempObj = NGUITools.AddChild(m_Grid, m_GridItem).transform;
			// Named by index so OnItemPurchased can find this child with
			// FindChild(index.ToString()).
			tempObj.name = i.ToString();
			SaleItem saleItem = tempObj.GetComponent<SaleItem>();
			// The text after the comma is "0" or "1"; it is parsed as an int and then converted to
			// the bool passed to SetData.
			string _boolVal = Singleton<CUserInventory>.Instance.OfferDataSales.OfferItems[i].Split(',')[1];
			saleItem.SetData(SalePopup.Instance.Offers[i], Convert.ToBoolean(int.Parse(_boolVal)), i);
		}
		m_productList_IAP = Singleton<CInAppManager>.Instance.ProductList_IAP;
	}


	/// <summary>
	/// Draws five cards for a pack. The pack type is first raised by one and used both to pick the
	/// rarity weights and as the rarity index of the guaranteed card. For example, passing 3 reads
	/// ProbabilityForCardPack(4), and the third card comes from rarity list 4. So the raised value
	/// must be below 5, and every rarity list used must be non-empty, because Random.Range(0,
	/// Count) is max-exclusive.
	/// </summary>
	public List<CPlayerData> GetCardsBasedOnCardPackProbability(int a_currentPackType)
	{
		a_currentPackType = a_currentPackType + 1;

		List<CPlayerData> completeCardsList = new List<CPlayerData>();

		List<CPlayerData>[] _cardListPerRarity = new List<CPlayerData> [5]; 

		//Getting the cards by Rarity and calculating the possible likely hood of card pack
		List<KeyValuePair<int, double>> CardRarityProb = new List<KeyValuePair<int, double>>();

		for (int _rarityType = 0; _rarityType < 5; _rarityType++)
		{

			_cardListPerRarity[_rarityType] = Singleton<CMasterTables>.Instance.GetPlayerDataList(CUserInventory.CardFilter.Tier, _rarityType, -1, -1, -1);
			// Only rarities with a positive weight go into CardRarityProb, so the weighted draw
			// can never pick a zero-weight rarity.
			int _rarityTypeProb = Singleton<CMasterTables>.Instance.EconomyValuesInstance.ProbabilityForCardPack(a_currentPackType)[_rarityType];

			if (_rarityTypeProb > 0)
			{
				CardRarityProb.Add(new KeyValuePair<int, double>(_rarityType, _rarityTypeProb));
			}
		}
		for (int i = 0; i < 5; i++)
		{
			// The third card ignores the weights and always comes from the rarity list equal to
			// the raised pack type.
			if (i == 2)
			{
				completeCardsList.Add(_cardListPerRarity[a_currentPackType][UnityEngine.Random.Range(0, _cardListPerRarity[a_currentPackType].Count)]);
			}
			else
			{
				int _rarityType = CUtilities.ProbabilityGeneratorForCards(CardRarityProb);

				completeCardsList.Add(_cardListPerRarity[_rarityType][UnityEngine.Random.Range(0, _cardListPerRarity[_rarityType].Count)]);
			}

		}
		return completeCardsList;
	}


	#endregion

	#region Methods


	/// <summary>
	/// Handles the store callback. Element 0 is the product id, element 1 is the success flag, and
	/// on failure element 2 may carry an error. The IAP product supplies the price and currency for
	/// analytics, and the matching offer supplies the index used for the saved record and for the
	/// grid child.
	/// </summary>
	public void OnItemPurchased(object[] a_arrObj)
	{
		DebugUtils.Log("=====store=======>OnItemPurchased : a_object.Length = " + a_arrObj.Length);

		string _ProductId = a_arrObj[0].ToString();
		bool _DidSucceed = (bool)a_arrObj[1];

		_ProductId = a_arrObj[0].ToString();
		_DidSucceed = (bool)a_arrObj[1];

		string _Error = string.Empty;

		IAPProduct _iapProduct = Singleton<CInAppManager>.Instance.ProductList_IAP.FirstOrDefault(item => item.productId == _ProductId);

		Offer temp = SalePopup.Instance.Offers.FirstOrDefault(x => x.ItemId == _ProductId);
		int index = SalePopup.Instance.Offers.IndexOf(temp);

		DebugUtils.Log("=====store=======>OnItemPurchased : a_ProductId = " + _ProductId + " : a_DidSucceed = " + _DidSucceed + " : a_Error = " + _Error);
		// On success, the product id picks what to grant: the progression pack, one of four silver
		// amounts or one of five gold amounts. Each amount is read by position from the economy
		// tables.
		if (_DidSucceed)
		{
			//If `Outstanding Progression Pack` is purchased.
			if (_ProductId == "10100" /* Outstanding Progression Pack */)
			{
				List<CPlayerData> completeCardsList = new List<CPlayerData>();

				//Generating a legendary card pack generation here.
				completeCardsList = GetCardsBasedOnCardPackProbability(3 /*Legendary Cards */);

				//Adding the cards to inventory.
				GameFSM.UserInventory.AddItemListToInventory(completeCardsList);

				//..OnPostRequest Analytics
				Singleton<CDMOEventPost>.Instance.PostPaymentInfo("card_pack_legendary", "1", _iapProduct.price, _iapProduct.currencyCode, "db_spin");
			}
			//..If `Silver` is bought
			else if (_ProductId == "20030" || _ProductId == "20020" || _ProductId == "20060" || _ProductId == "20050")
			{
				int _silverCount = 0;

				//..Calculating the silver count bought
				switch (_ProductId)
				{
					case "20020":   //..Kit of Silver
						_silverCount = Singleton<CMasterTables>.Instance.EconomyValuesInstance.InAppSilver[0];
						Singleton<CDMOEventPost>.Instance.PostPaymentInfo("kit_of_silver", "" + _silverCount, _iapProduct.price, _iapProduct.currencyCode, "db_spin");
						Singleton<ShephzMACalls>.Instance.IAPEventCall("Kit of silver", _iapProduct.price);
						break;

					case "20060":   //..Pot of Silver
						_silverCount = Singleton<CMasterTables>.Instance.EconomyValuesInstance.InAppSilver[1];
						Singleton<CDMOEventPost>.Instance.PostPaymentInfo("pot_of_silver", "" + _silverCount, _iapProduct.price, _iapProduct.currencyCode, "db_spin");
                        Singleton<ShephzMACalls>.Instance.IAPEventCall("Pot of silver", _iapProduct.price);
                        break;

					case "20030":   //..Box of Silver
						_silverCount = Singleton<CMasterTables>.Instance.EconomyValuesInstance.InAppSilver[2];
						Singleton<CDMOEventPost>.Instance.PostPaymentInfo("box_of_silver", "" + _silverCount, _iapProduct.price, _iapProduct.currencyCode, "db_spin");
                        Singleton<ShephzMACalls>.Instance.IAPEventCall("Box of silver", _iapProduct.price);
                        break;

					case "20050":   //..Universe of Silver
						_silverCount = Singleton<CMasterTables>.Instance.EconomyValuesInstance.InAppSilver[3];
						Singleton<CDMOEventPost>.Instance.PostPaymentInfo("universe_of_silver", "" + _silverCount, _iapProduct.price, _iapProduct.currencyCode, "db_spin");
                        Singleton<ShephzMACalls>.Instance.IAPEventCall("Universe of silver", _iapProduct.price);
                        break;
				}

				//Adding Silver to Inventory.
				CGameFSM.Instance.AddGoldAndDust(0, _silverCount);
				CMainMenuPage.Instance.m_TopBarScriptScript.StartSilverAnimation();
				CMainMenuPage.Instance.m_TopBarScriptScript.SilverCoinHalfAnimationDone();
				CMainMenuPage.Instance.m_TopBarScriptScript.InitialiseGoldAndDust(Singleton<CUserInventory>.Instance.UserProfile.Gold, Singleton<CUserInventory>.Instance.UserProfile.Dust);
			}
			//..If `Coin` is bought
			else if (_ProductId != "10100") // If not `Outstanding Progression Pack` is purchased
			{
				int _coinCount = 0;

				//..Calculating the coin probability
				switch (_ProductId)
				{
					case "10010":   //..Probability for Bag
						_coinCount = Singleton<CMasterTables>.Instance.EconomyValuesInstance.InAppGold[0];
						Singleton<CDMOEventPost>.Instance.PostPaymentInfo("bag_of_gold", "" + _coinCount, _iapProduct.price, _iapProduct.currencyCode, "db_spin");
						Singleton<ShephzMACalls>.Instance.IAPEventCall("Bag of gold", _iapProduct.price);
                        break;

					case "10020":   //..Probability for Kit
						_coinCount = Singleton<CMasterTables>.Instance.EconomyValuesInstance.InAppGold[1];
						Singleton<CDMOEventPost>.Instance.PostPaymentInfo("kit_of_gold", "" + _coinCount, _iapProduct.price, _iapProduct.currencyCode, "db_spin");
                        Singleton<ShephzMACalls>.Instance.IAPEventCall("Kit of gold", _iapProduct.price);
                        break;

					case "10030":   //..Probability for Box
						_coinCount = Singleton<CMasterTables>.Instance.EconomyValuesInstance.InAppGold[2];
						Singleton<CDMOEventPost>.Instance.PostPaymentInfo("box_of_gold", "" + _coinCount, _iapProduct.price, _iapProduct.currencyCode, "db_spin");
                        Singleton<ShephzMACalls>.Instance.IAPEventCall("Box of gold", _iapProduct.price);
                        break;

					case "10060":   //..Probability for Pot 
						_coinCount = Singleton<CMasterTables>.Instance.EconomyValuesInstance.InAppGold[3];
						Singleton<CDMOEventPost>.Instance.PostPaymentInfo("pot_of_gold", "" + _coinCount, _iapProduct.price, _iapProduct.currencyCode, "db_spin");
                        Singleton<ShephzMACalls>.Instance.IAPEventCall("Pot of gold", _iapProduct.price);
                        break;

					case "10050":   //..Probability for Universe
						_coinCount = Singleton<CMasterTables>.Instance.EconomyValuesInstance.InAppGold[4];
						Singleton<CDMOEventPost>.Instance.PostPaymentInfo("universe_of_gold", "" + _coinCount, _iapProduct.price, _iapProduct.currencyCode, "db_spin");
                        Singleton<ShephzMACalls>.Instance.IAPEventCall("Universe of gold", _iapProduct.price);
                        break;
				}

				//Adding Gold to Inventory.
				CGameFSM.Instance.AddGoldAndDust(_coinCount, 0);
				CMainMenuPage.Instance.m_TopBarScriptScript.StartGoldAnimation();
				CMainMenuPage.Instance.m_TopBarScriptScript.GoldGlowAnimationHalfDone();
				CMainMenuPage.Instance.m_TopBarScriptScript.InitialiseGoldAndDust(Singleton<CUserInventory>.Instance.UserProfile.Gold, Singleton<CUserInventory>.Instance.UserProfile.Dust);
			}
			else
			{
				CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.NETWORK_CALLBACK_WAIT);
				Singleton<StorageManager>.Instance.UpdateCommonCollection(LoadUpdateNetworkCall.UpdateUserProfile);
			}

			//Update userInventory to Backend service.
			CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.NETWORK_CALLBACK_WAIT);
			Singleton<StorageManager>.Instance.UpdateCommonCollection(LoadUpdateNetworkCall.UpdateUserProfile);

			//..Post the data to backend that
			//..Determine the product
			if (temp.OneTimePurchase)
			{
				Singleton<CUserInventory>.Instance.OfferDataSales.UpdateItem(index);
				Singleton<StorageManager>.Instance.UpdateCommonCollection(LoadUpdateNetworkCall.UpdateUserSales);
			}
		}
		else
		{
			//..For any purchase failures
			if (a_arrObj[2] != null)
			{
				_Error = a_arrObj[2].ToString();
				GameFSM.p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_cardBattle_insufficient_currency_03, 1, 1);
			}
		}

		// Runs on both success and failure: it finds the grid child by the offer index and calls
		// SetData again with the current saved flag.
		SaleItem saleItem = m_Grid.transform.FindChild(index.ToString()).GetComponent<SaleItem>();
		string _boolVal = Singleton<CUserInventory>.Instance.OfferDataSales.OfferItems[index].Split(',')[1];
		saleItem.SetData(SalePopup.Instance.Offers[index], Convert.ToBoolean(int.Parse(_boolVal)), index);
	}

	#endregion

	#region PRIVATE_METHODS

	protected override void OnStart()
	{
		base.OnStart();
	}

	protected override void OnStop()
	{
		base.OnStop();
	}

	#endregion

	#region EventClicks

	public void OnCloseButtonClicked()
	{
		//..Open main menu page
		CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.SALES_POPUP);
		// Resets the shared static counter before the next page opens.
		ImageCount = 0;
		Singleton<CDMOEventPost>.Instance.PostNavigationAction("sale_popup_close", "sale_popup_screen", "main_menu", string.Empty);
		CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.SUPERSTAR_OF_THE_DAY);
	}

	#endregion


	#region Update Methods
	void LateUpdate()
	{
		// Called every frame after updates, so the countdown text stays current while the popup is
		// open.
		TimerText.text = " " + MBSingleton<CGameTimer>.Instance.GetTimeLeftForDailyBonus(m_RefreshDate.ToUniversalTime());
	}
	#endregion
}
