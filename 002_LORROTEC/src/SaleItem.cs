/*
 * Fills one sale-popup entry from an Offer and carries out its purchase when the buy button is
 * clicked. SetData sorts the offer into a single card, card pack, inventory slots, a gold or
 * silver store bundle, or a plain image. It shows the matching panel and price labels and records
 * the kind in m_Type. The offer, the chosen card and the card pack tab entry are kept in fields,
 * so SetData must run before BuyDiscountItem. BuyDiscountItem then branches on m_Type to spend
 * in-game currency or start a store purchase.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

public class SaleItem : MonoBehaviour 
{

	public SaleItemType m_Type;
	public GameObject Card;
	public GameObject Inventory;
	public GameObject CardPack;
	public GameObject GoldPack;
	public GameObject SilverPack;
	public GameObject Image;
	public UILabel PriceOnly;
	public UILabel PriceWIcon;
	public UILabel WasForPriceOnly;
	public UILabel WasForPriceWIcon;
	public UITexture SaleImage;
	public Collider BuyButton;
	public GameObject CardPackLock;
	public UI2DSprite CardPackType;
	public Sprite[] CardsArray;
	public Sprite[] SilverBoxArray;
	/// <summary>
	/// Offer passed to the last SetData call; every price label and purchase reads from it.
	/// </summary>
	Offer offer;
	/// <summary>
	/// When true, EnableComponent dims the entry and disables its buy button.
	/// </summary>
	bool m_CanBuy;
	/// <summary>
	/// Card built from the offer's CardId in SetData; BuyCard reads its id and level.
	/// </summary>
	CPlayerData card;
	/// <summary>
	/// Tab entry matched to the offer's CardPackId; BuyCardPack uses its m_ItemOrderNo to pick the
	/// pack index.
	/// </summary>
	CTabContentValue contentCardPack;
	/// <summary>
	/// Position passed to SetData; a one-time card pack purchase uses it to update the sales data.
	/// </summary>
	int index = 0;
	/// <summary>
	/// Kind of offer shown; set by SetData or the gold and silver helpers, and used as the switch
	/// key in BuyDiscountItem.
	/// </summary>
	public enum SaleItemType
	{
		None = 0,
		Card = 1,
		Inventory = 2,
		CardPack = 3,
		BAG_OF_GOLD =4,
		KIT_OF_GOLD =5,
		POT_OF_GOLD=6,
		BOX_OF_GOLD=7,
		STADIUM_OF_GOLD=8,
		PLANET_OF_GOLD=9,
		KIT_OF_SILVER=10,
		POT_OF_SILVER=11,
		BOX_OF_SILVER=12,
		UNIVERSE_OF_SILVER=13,
		Image=14,

	}

	/// <summary>
	/// Checks the offer fields in a fixed order: CardId above 0, then CardPackId, then inventory
	/// slots, then ItemId, then ImageUrl. Only the first match is used, so an offer with both a
	/// CardId and an ItemId is shown as a card. If no branch matches, the panels and labels are
	/// left as they were.
	/// </summary>
	public void SetData(Offer info, bool canBuy, int no)
	{
		// index, offer and m_CanBuy must be set before EnableComponent runs, because it reads
		// m_CanBuy. They must also be set before SetCardPackDetails, which reads offer.
		index = no;
		offer = info;
		
		m_CanBuy = canBuy;

		if(info.CardId > 0)
		{		 
			m_Type = SaleItemType.Card;
			EnableComponent (true, false, false, false, false, false);
			// The card is kept in a field because BuyCard needs its id and level when the button
			// is clicked.
			card = Singleton<CUserInventory>.Instance.GetNewPlayerDataFromID(info.CardId);
			Card.transform.GetChild(0).GetComponent<CCardData>().SetDataToCard(card);
            
            PriceWIcon.text = info.DiscountPrice.ToString();
            // The struck-out "was" price is the card's normal buy price, and the discount price
            // sits beside it. For example, 300 beside a struck 500.
            WasForPriceWIcon.text = "[s]" + card.CurrentBuyPrice + "[/s]";

            PriceWIcon.gameObject.SetActive(true);
            WasForPriceWIcon.gameObject.SetActive(true);

            PriceOnly.gameObject.SetActive(false);
            WasForPriceOnly.gameObject.SetActive(false);
		}
		else if(string.IsNullOrEmpty(info.CardPackId) == false)
		{
			m_Type = SaleItemType.CardPack;
			EnableComponent (false, true, false, false, false, false);
			
            PriceWIcon.gameObject.SetActive(true);
            WasForPriceWIcon.gameObject.SetActive(true);

            PriceOnly.gameObject.SetActive(false);
            WasForPriceOnly.gameObject.SetActive(false);
            SetCardPackDetails();
		}
		else if(info.NumberOfInventorySlots > 0)
		{
			m_Type = SaleItemType.Inventory;
			EnableComponent (false, false, false, false, true, false);
            PriceWIcon.gameObject.SetActive(true);
            WasForPriceWIcon.gameObject.SetActive(true);
            PriceOnly.gameObject.SetActive(false);
            WasForPriceOnly.gameObject.SetActive(false);
			// The struck price is the current cost of the next slot, looked up from how many slots
			// were already bought. This is the same lookup CalculateInventorySlotPrice makes.
			int price = Singleton<CMasterTables>.Instance.GetInventorySlotPrice( Singleton<CUserInventory>.Instance.Inventory.PurchasedInventorySlotCount);
		    WasForPriceWIcon.text = "[s]" + price + "[/s]";
			PriceWIcon.text = info.DiscountPrice.ToString();
		}
		else if(string.IsNullOrEmpty(info.ItemId) == false)
		{
            // Store bundles show the price-only labels, not the labels with a currency icon.
            PriceWIcon.gameObject.SetActive(false);
            WasForPriceWIcon.gameObject.SetActive(false);

            PriceOnly.gameObject.SetActive(true);
            WasForPriceOnly.gameObject.SetActive(true);
            // Each of these six ids selects the gold panel. SetGoldItemData maps them one by one
            // to a gold m_Type.
            if (info.ItemId.ToString() == "10010" || info.ItemId == "10020" || info.ItemId == "10060" || info.ItemId == "10030" || info.ItemId == "10040" || info.ItemId == "10050")
			{
				EnableComponent (false, false, false, true, false, false);
				SetGoldItemData(info);
			}
			else if (info.ItemId == "20020" || info.ItemId == "20060" || info.ItemId == "20030" || info.ItemId == "20050")
			{
				EnableComponent (false, false, true, false, false, false);
				SetSilverItemData(info);
			}
			else if(info.ItemId == "10100")
			{
				m_Type = SaleItemType.CardPack;
				EnableComponent (false, true, false, false, false, false);
				SetCardPackDetails(true);
			}
		}
		else if (!string.IsNullOrEmpty(info.ImageUrl))
		{
			m_Type = SaleItemType.Image;
			EnableComponent (false, false, false, false, false, true);
            PriceWIcon.gameObject.SetActive(false);
            PriceOnly.gameObject.SetActive(false);

            WasForPriceWIcon.gameObject.SetActive(false);
            WasForPriceOnly.gameObject.SetActive(false);
			
			// ImageCount is a shared static counter, so image offers take the loaded images in the
			// order their SetData calls run. Each call moves the counter on by one.
			SaleImage.mainTexture = MBSingleton<LoadImage>.Instance.Images[CSalePopupUI.ImageCount];
			CSalePopupUI.ImageCount++;
		}
	}

	/// <summary>
	/// With inApp true, shows the store-priced pack and swaps in real store prices when it can.
	/// Otherwise shows a gold-priced pack from the card pack tab and locks it below the player's
	/// unlock level.
	/// </summary>
	void SetCardPackDetails(bool inApp = false)
	{
		if(inApp)
		{
			CardPackType.sprite2D = CardsArray[2];
			// The discount price is written first as a fallback. It stays if the player is offline
			// or either store product is missing.
			PriceOnly.text = offer.DiscountPrice.ToString();

			if (Singleton<NetworkManager>.Instance.IsOnline == true)
			{
				IAPProduct productDollar = null;
				IAPProduct productWasFor = null;
				if (Singleton<CInAppManager>.Instance.ProductList_IAP != null)
				{
					//Get Normal Dollar Product
					productDollar = Singleton<CInAppManager>.Instance.ProductList_IAP.Find(item => item.productId == offer.ItemId);
					
					//Get Was Dollar Product
					productWasFor = Singleton<CInAppManager>.Instance.ProductList_IAP.FirstOrDefault(item => item.productId == "dum120");

				}
				if (productDollar != null && productWasFor != null)
				{
					PriceOnly.text = productDollar.price;
					WasForPriceOnly.text ="[s]" +  productWasFor.price +  "[/s]";
				}
				
			}


		}
		else
		{
			// Needs a CardPack tab in the popup's tab list, because its contents are read straight
			// after the lookup.
			CTabValues TabCardPack = CSalePopupUI.Instance.m_TabValueList.Find(x => x.m_Type == CTabValues.TabType.CardPack);
			contentCardPack = TabCardPack.m_Contents.Find(x=>x.m_Name == offer.CardPackId);
			if (contentCardPack != null)
			{
				// m_ItemOrderNo counts from 1 while CardPackCost counts from 0. So a pack with
				// order number 2 shows CardPackCost[1] as its struck price.
				WasForPriceWIcon.text = "[s]" + Singleton<CMasterTables>.Instance.EconomyValuesInstance.CardPackCost[contentCardPack.m_ItemOrderNo - 1]  + "[/s]" ;

			}
			PriceWIcon.text = offer.DiscountPrice.ToString();
			int indexContent = TabCardPack.m_Contents.IndexOf(contentCardPack);
			// A pack the tab does not list has no sprite or unlock level to show.
			if (indexContent < 0)
			{
				return;
			}
			// The tab position picks the sprite: 0 uses sprite 4, 1 uses 1, 2 uses 3 and 3 uses 2.
			// A position of 4 or more keeps the current sprite but still reads an unlock level.
			if (indexContent == 0)
			{
				CardPackType.sprite2D = CardsArray[4];
			}
			else if (indexContent == 1)
			{
				CardPackType.sprite2D = CardsArray[1];
			}
			else if (indexContent == 2)
			{
				CardPackType.sprite2D = CardsArray[3];
			}
			else if (indexContent == 3)
			{
				CardPackType.sprite2D = CardsArray[2];
			}
			// The unlock level is read by tab position, not by order number. For example, unlock
			// level 10 and player level 9 locks the pack, while level 10 unlocks it.
			int unlockLevel = Singleton<CMasterTables>.Instance.EconomyValuesInstance.CardPackUnlockLevel[indexContent];
			int lCurrentLevel = CExperiencePointsSystem.p_ExperiencePointsInstance.GetUserCurrentLevel();
			if ( lCurrentLevel >= unlockLevel)
			{
				CardPackLock.SetActive(false);
				Debug.Log("Unlock");
			}
			else
			{
				CardPackLock.SetActive(true);
				Debug.Log("Lock");
				// A locked pack has its buy button turned off half a second later, through the
				// same delayed call EnableComponent uses.
				Invoke("disableButton",0.5f);
			}

		}
	}

	/// <summary>
	/// Sets the silver panel's sprite, title and count for one of four item ids, each tied to index
	/// 0 to 3 of SilverBoxArray and InAppSilver. It then shows store prices if both store products
	/// are found.
	/// </summary>
	void SetSilverItemData(Offer info)
    {
        PriceOnly.text = info.DiscountPrice.ToString();

        IAPProduct productDollar = null;
        IAPProduct productWasFor = null;
        
        // The offer's own product is looked up only when online. The "was" product below is looked
        // up even offline, but it is only used if both are found.
        if (Singleton<NetworkManager>.Instance.IsOnline == true)
        {
            if (Singleton<CInAppManager>.Instance.ProductList_IAP != null)
            {
                productDollar = Singleton<CInAppManager>.Instance.ProductList_IAP.Find(item => item.productId == info.ItemId);
            }
        }

        // The panel's first child must hold children named GoldSprite, TitleLabel and CountLabel.
        // Here GoldSprite carries a UI2DSprite, while the gold panel's carries a UISprite.
        Transform child = SilverPack.transform.GetChild(0);
        CTabValues TabSilverPack = CSalePopupUI.Instance.m_TabValueList.Find(x => x.m_Type == CTabValues.TabType.Silver);
        if (info.ItemId == "20020")
        {
            if (Singleton<CInAppManager>.Instance.ProductList_IAP != null)
            {
                productWasFor = Singleton<CInAppManager>.Instance.ProductList_IAP.FirstOrDefault(item => item.productId == "dum111");
            }
            
            m_Type = SaleItemType.KIT_OF_SILVER;
            
            child.FindChild("GoldSprite").GetComponent<UI2DSprite>().sprite2D = SilverBoxArray[0];
            // The title is the silver amount followed by " Silver". For example, an amount of 500
            // gives "500 Silver", with "500" also in the count label.
            child.FindChild("TitleLabel").GetComponent<UILabel>().text = Singleton<CMasterTables>.Instance.EconomyValuesInstance.InAppSilver[0].ToString() + " Silver";
            child.FindChild("CountLabel").GetComponent<UILabel>().text = Singleton<CMasterTables>.Instance.EconomyValuesInstance.InAppSilver[0].ToString();
        }
        else if (info.ItemId == "20060")
        {
            if (Singleton<CInAppManager>.Instance.ProductList_IAP != null)
            {
                productWasFor = Singleton<CInAppManager>.Instance.ProductList_IAP.FirstOrDefault(item => item.productId == "dum112");
            }

            m_Type = SaleItemType.POT_OF_SILVER;
            
            child.FindChild("GoldSprite").GetComponent<UI2DSprite>().sprite2D = SilverBoxArray[1];
            child.FindChild("TitleLabel").GetComponent<UILabel>().text = Singleton<CMasterTables>.Instance.EconomyValuesInstance.InAppSilver[1].ToString() + " Silver";
            child.FindChild("CountLabel").GetComponent<UILabel>().text = Singleton<CMasterTables>.Instance.EconomyValuesInstance.InAppSilver[1].ToString();
        }
        else if (info.ItemId == "20030")
        {
            if (Singleton<CInAppManager>.Instance.ProductList_IAP != null)
            {
                productWasFor = Singleton<CInAppManager>.Instance.ProductList_IAP.FirstOrDefault(item => item.productId == "dum113");
            }

            m_Type = SaleItemType.BOX_OF_SILVER;
            
            child.FindChild("GoldSprite").GetComponent<UI2DSprite>().sprite2D = SilverBoxArray[2];
            child.FindChild("TitleLabel").GetComponent<UILabel>().text = Singleton<CMasterTables>.Instance.EconomyValuesInstance.InAppSilver[2].ToString() + " Silver";
            child.FindChild("CountLabel").GetComponent<UILabel>().text = Singleton<CMasterTables>.Instance.EconomyValuesInstance.InAppSilver[2].ToString();
        }
        else if (info.ItemId == "20050")
        {
            if (Singleton<CInAppManager>.Instance.ProductList_IAP != null)
            {
                productWasFor = Singleton<CInAppManager>.Instance.ProductList_IAP.FirstOrDefault(item => item.productId == "dum114");
            }

            m_Type = SaleItemType.UNIVERSE_OF_SILVER;
            
            child.FindChild("GoldSprite").GetComponent<UI2DSprite>().sprite2D = SilverBoxArray[3];
            child.FindChild("TitleLabel").GetComponent<UILabel>().text = Singleton<CMasterTables>.Instance.EconomyValuesInstance.InAppSilver[3].ToString() + " Silver";
            child.FindChild("CountLabel").GetComponent<UILabel>().text = Singleton<CMasterTables>.Instance.EconomyValuesInstance.InAppSilver[3].ToString();
        }

        if (productDollar != null && productWasFor != null)
        {
            PriceOnly.text = productDollar.price;
            WasForPriceOnly.text = "[s]" + productWasFor.price + "[/s]";
        }
	}

	/// <summary>
	/// Fills the gold panel for one of five item ids. Ids 10010, 10020, 10060, 10030 and 10050 use,
	/// in that order, index 0 to 4 of the gold tab's contents for the title and of InAppGold for
	/// the count. Each id also sets its gold m_Type and a fixed sprite name.
	/// </summary>
	void SetGoldItemData(Offer info)
	{
		Transform child = GoldPack.transform.GetChild(0);
		
		CTabValues TabGoldPack = CSalePopupUI.Instance.m_TabValueList.Find(x => x.m_Type == CTabValues.TabType.Gold);

        IAPProduct productWasFor = null;
        if (info.ItemId == "10010")
        {
            if (Singleton<CInAppManager>.Instance.ProductList_IAP != null)
            {
                productWasFor = Singleton<CInAppManager>.Instance.ProductList_IAP.FirstOrDefault(item => item.productId == "dum115");
            }

            m_Type = SaleItemType.BAG_OF_GOLD;
            child.FindChild("GoldSprite").GetComponent<UISprite>().spriteName = "bagofGold";
            child.FindChild("TitleLabel").GetComponent<UILabel>().text = TabGoldPack.m_Contents[0].m_Name;
            child.FindChild("CountLabel").GetComponent<UILabel>().text = Singleton<CMasterTables>.Instance.EconomyValuesInstance.InAppGold[0].ToString();
		}
		else if(info.ItemId == "10020")
		{
            if (Singleton<CInAppManager>.Instance.ProductList_IAP != null)
            {
                productWasFor = Singleton<CInAppManager>.Instance.ProductList_IAP.FirstOrDefault(item => item.productId == "dum116");
            }

            m_Type = SaleItemType.KIT_OF_GOLD;
			child.FindChild("GoldSprite").GetComponent<UISprite>().spriteName = "KitOfGold";
			child.FindChild("TitleLabel").GetComponent<UILabel>().text = TabGoldPack.m_Contents[1].m_Name;
			child.FindChild("CountLabel").GetComponent<UILabel>().text = Singleton<CMasterTables>.Instance.EconomyValuesInstance.InAppGold[1].ToString();
		}
		else if(info.ItemId == "10060")
		{
            if (Singleton<CInAppManager>.Instance.ProductList_IAP != null)
            {
                productWasFor = Singleton<CInAppManager>.Instance.ProductList_IAP.FirstOrDefault(item => item.productId == "dum117");
            }

            Debug.Log("Pot of gold dude");
            m_Type = SaleItemType.POT_OF_GOLD;
			child.FindChild("GoldSprite").GetComponent<UISprite>().spriteName = "PotOfGold";
			child.FindChild("TitleLabel").GetComponent<UILabel>().text = TabGoldPack.m_Contents[2].m_Name;
			child.FindChild("CountLabel").GetComponent<UILabel>().text = Singleton<CMasterTables>.Instance.EconomyValuesInstance.InAppGold[2].ToString();
		}
		else if(info.ItemId == "10030")
		{
            if (Singleton<CInAppManager>.Instance.ProductList_IAP != null)
            {
                productWasFor = Singleton<CInAppManager>.Instance.ProductList_IAP.FirstOrDefault(item => item.productId == "dum118");
            }

            Debug.Log("Box of gold dude");
            m_Type = SaleItemType.BOX_OF_GOLD;
			child.FindChild("GoldSprite").GetComponent<UISprite>().spriteName = "BoxOfGold";
			child.FindChild("TitleLabel").GetComponent<UILabel>().text = TabGoldPack.m_Contents[3].m_Name;
			child.FindChild("CountLabel").GetComponent<UILabel>().text = Singleton<CMasterTables>.Instance.EconomyValuesInstance.InAppGold[3].ToString();
		}
		else if(info.ItemId == "10050")
		{
            if (Singleton<CInAppManager>.Instance.ProductList_IAP != null)
            {
                productWasFor = Singleton<CInAppManager>.Instance.ProductList_IAP.FirstOrDefault(item => item.productId == "dum119");
            }

            m_Type = SaleItemType.PLANET_OF_GOLD;
			child.FindChild("GoldSprite").GetComponent<UISprite>().spriteName = "PlanetOfGold";
			child.FindChild("TitleLabel").GetComponent<UILabel>().text = TabGoldPack.m_Contents[4].m_Name;
			child.FindChild("CountLabel").GetComponent<UILabel>().text = Singleton<CMasterTables>.Instance.EconomyValuesInstance.InAppGold[4].ToString();
		}

        // The discount price is the fallback. It is replaced only when online and both the offer's
        // product and its "was" product exist.
        PriceOnly.text = info.DiscountPrice.ToString();

        if (Singleton<NetworkManager>.Instance.IsOnline == true)
        {
            IAPProduct productDollar = null;
            if (Singleton<CInAppManager>.Instance.ProductList_IAP != null)
            {
                //Get Normal Dollar Product
                productDollar = Singleton<CInAppManager>.Instance.ProductList_IAP.Find(item => item.productId == info.ItemId);

            }
            if (productDollar != null && productWasFor != null)
            {
                PriceOnly.text = productDollar.price;
                WasForPriceOnly.text = "[s]" + productWasFor.price + "[/s]";
            }
        }
	}
	
	/// <summary>
	/// Each flag turns one panel on or off, so a call with a single true shows exactly one panel.
	/// </summary>
	void EnableComponent (bool card, bool cardPack, bool silverPack, bool goldPack, bool inventory,bool image)
	{
		Card.SetActive (card);
		CardPack.SetActive (cardPack);
		SilverPack.SetActive (silverPack);
		GoldPack.SetActive (goldPack);
		Inventory.SetActive (inventory);
		Image.SetActive(image);
		if(m_CanBuy)
		{
			GetComponent<UISprite>().alpha = 0.5f;
			// Invoke finds the method by its string name, so renaming disableButton would stop the
			// button from being turned off, with no compile error.
			Invoke("disableButton", 0.5f);
		}
	}

	/// <summary>
	/// Callback handed to AddPage. It receives the generic popup page once it is added and fills it
	/// with the network-lost message.
	/// </summary>
	void ShowNetworkLostPopup(CUIPage aPage)
	{
		var aPopupPage = aPage as CGenericPopupPage;
		aPopupPage.ShowPopUp("You are not connected to Internet. Kindly Check your internet Connection", CGenericPopupPage.eMessageType.Error, "Network Lost", CGenericPopupPage.EPopupId.Popup3, CGenericPopupPage.EPopupType.Other);
	}

	void disableButton()
	{
		BuyButton.enabled = false;
	}
	#region Click Event Function
	/// <summary>
	/// Offline, only the network-lost popup is shown and nothing is bought. Online, m_Type decides
	/// between a currency purchase here and a store purchase through CInAppManager.
	/// </summary>
	public void BuyDiscountItem()
	{		
		Debug.Log(m_Type);
		
		if (Singleton<NetworkManager>.Instance.IsOnline == false)
		{
			CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.GENERIC_POPUP, ShowNetworkLostPopup);
		}
		else
		{
			switch (m_Type)
			{
			case SaleItemType.Card:
				BuyCard();
				break;
			case SaleItemType.BAG_OF_GOLD:
                if (Singleton<CInAppManager>.Instance != null)
                {
                    // Each store id passed here is the one SetGoldItemData or SetSilverItemData
                    // mapped to this m_Type, so the purchase matches the bundle shown.
                    Singleton<CInAppManager>.Instance.PurchaseConsumable("10010");// bag of gold
                }
				break;
			case SaleItemType.KIT_OF_GOLD:
                if (Singleton<CInAppManager>.Instance != null)
                {
                    Singleton<CInAppManager>.Instance.PurchaseConsumable("10020");// kit of gold
                }
                break;
			case SaleItemType.POT_OF_GOLD:
                if (Singleton<CInAppManager>.Instance != null)
                {
                    Singleton<CInAppManager>.Instance.PurchaseConsumable("10060");// pot of gold
                }
				break;
			case SaleItemType.BOX_OF_GOLD:
                if (Singleton<CInAppManager>.Instance != null)
                {
                    Singleton<CInAppManager>.Instance.PurchaseConsumable("10030");// box of gold
                }
				break;
			case SaleItemType.PLANET_OF_GOLD:
                if (Singleton<CInAppManager>.Instance != null)
                {
                    Singleton<CInAppManager>.Instance.PurchaseConsumable("10050");// planet of gold
                }
				break;
			case SaleItemType.KIT_OF_SILVER:
                if (Singleton<CInAppManager>.Instance != null)
                {
                    Singleton<CInAppManager>.Instance.PurchaseConsumable("20020");// kit of silver
                }
				break;
			case SaleItemType.POT_OF_SILVER:
                if (Singleton<CInAppManager>.Instance != null)
                {
                    Singleton<CInAppManager>.Instance.PurchaseConsumable("20060");// pot of silver
                }
				break;
			case SaleItemType.BOX_OF_SILVER:
                if (Singleton<CInAppManager>.Instance != null)
                {
                    Singleton<CInAppManager>.Instance.PurchaseConsumable("20030");// box of silver
                }
				break;
			case SaleItemType.UNIVERSE_OF_SILVER:
                if (Singleton<CInAppManager>.Instance != null)
                {
                    Singleton<CInAppManager>.Instance.PurchaseConsumable("20050");// universe of silver
                }
				break;
			case SaleItemType.Inventory:
				BuyInventory();
				break;
			case SaleItemType.CardPack:
				BuyCardPack();
				break;

			// Image and None offers, and any type not listed, have nothing to buy and only log.
			default:
				Debug.Log("Not exist "+ m_Type);
				break;

			}
			
		}
	}
	#endregion

	/// <summary>
	/// Does nothing if gold is below the discount price. Otherwise it deducts gold, adds the
	/// offer's slots, refreshes the top bar's slot counts and then saves the user profile.
	/// </summary>
	private void BuyInventory()
	{
		int InventorySlotPrice = CalculateInventorySlotPrice();
		if(Singleton<CUserInventory>.Instance.UserProfile.Gold >= offer.DiscountPrice)
		{
			Singleton<CUserInventory>.Instance.UserProfile.DeductGold(offer.DiscountPrice);
            CMainMenuPage.Instance.m_TopBarScriptScript.StartGoldAnimation();
			Singleton<CUserInventory>.Instance.BuyInventorySlots(offer.NumberOfInventorySlots);
            CMainMenuPage.Instance.m_TopBarScriptScript.StartInventorySlotAnimation();
            CMainMenuPage.Instance.m_TopBarScriptScript.InitialiseInventryCount(Singleton<CUserInventory>.Instance.GetInventoryItemCount(), Singleton<CUserInventory>.Instance.GetInventorySlots());
			CalculateInventorySlotPrice();
			Singleton<StorageManager>.Instance.UpdateCommonCollection(LoadUpdateNetworkCall.UpdateUserProfile);
		}
	}

	/// <summary>
	/// The price comes from the master tables, keyed by the number of slots already bought, so it
	/// moves up the table after each slot purchase.
	/// </summary>
	public int CalculateInventorySlotPrice()
	{					
		int price = Singleton<CMasterTables>.Instance.GetInventorySlotPrice(Singleton<CUserInventory>.Instance.Inventory.PurchasedInventorySlotCount);
		return price;
	}

	/// <summary>
	/// Pays with Dust, not gold, and needs the card field set by SetData's card branch. Dust is
	/// deducted before the card's destination is chosen.
	/// </summary>
	private void BuyCard()
	{
		if(Singleton<CUserInventory>.Instance.UserProfile.Dust >= offer.DiscountPrice)
		{
			Singleton<CUserInventory>.Instance.UserProfile.DeductDust(offer.DiscountPrice);

			int emptySlotCounter = Singleton<CUserInventory>.Instance.GetEmptyInventorySlots();
			// With no empty slot, the card goes to pending gift mail at its current level rather
			// than into the inventory.
			if (emptySlotCounter <= 0) // INVENTORY FULL
			{
				Singleton<CUserInventory>.Instance.PendingGiftCards.AddNewPlayerCardToMail(card.m_Id, card.CurrentLevel);
			}
			else	// INVENTORY NOT FULL
			{
				Singleton<CUserInventory>.Instance.BuyItem(card.m_Id);
				// The profile save here runs only on the branch where the card goes into the
				// inventory.
				Singleton<StorageManager>.Instance.UpdateCommonCollection(LoadUpdateNetworkCall.UpdateUserProfile);
			}
            CMainMenuPage.Instance.m_TopBarScriptScript.StartSilverAnimation();
            CMainMenuPage.Instance.m_TopBarScriptScript.SilverCoinHalfAnimationDone();
		}
		else
		{

		}

	}
	/// <summary>
	/// The full-inventory check comes first and applies both to the store-sold pack and to the
	/// gold-priced pack, so neither is bought when no slot is free.
	/// </summary>
	private void BuyCardPack()
	{		
		//Get Empty Slot Counter
		int emptySlotCounter = Singleton<CUserInventory>.Instance.GetEmptyInventorySlots();
		if (emptySlotCounter <= 0) // INVENTORY FULL
		{
			Debug.Log("INVENTORY FULL");
			return;
		}
		
		if (offer.ItemId == "10100")
		{
            if (Singleton<CInAppManager>.Instance != null)
            {
                Singleton<CInAppManager>.Instance.PurchaseConsumable("10100");//pack of cards
            }
		}
		else
		{
			// Gold equal to the price is enough, as in BuyInventory.
			if (Singleton<CUserInventory>.Instance.UserProfile.Gold >= offer.DiscountPrice)
			{
				// The pack index is order number minus 1. The same index picks the draw
				// probabilities and the analytics pack name below.
				int packNum = contentCardPack.m_ItemOrderNo-1;

				//Get Cards Based On Card Pack Probability
				List<CPlayerData> itemList = CSalePopupUI.Instance.GetCardsBasedOnCardPackProbability(contentCardPack.m_ItemOrderNo-1);
				
				Singleton<CUserInventory>.Instance.UserProfile.DeductGold(offer.DiscountPrice);
                CMainMenuPage.Instance.m_TopBarScriptScript.StartGoldAnimation();
                CMainMenuPage.Instance.m_TopBarScriptScript.GoldGlowAnimationHalfDone();
                CMainMenuPage.Instance.m_TopBarScriptScript.InitialiseGoldAndDust(Singleton<CUserInventory>.Instance.UserProfile.Gold, Singleton<CUserInventory>.Instance.UserProfile.Dust);
				Singleton<CUserInventory>.Instance.AddItemListToInventory(itemList);
				Singleton<StorageManager>.Instance.UpdateCommonCollection(LoadUpdateNetworkCall.UpdateUserProfile);
				// Update Sales Page Here			
				if (offer.OneTimePurchase == true)
				{
					// A one-time offer is marked through its position in the sales data, then the
					// sales collection is saved separately from the profile.
					Singleton<CUserInventory>.Instance.OfferDataSales.UpdateItem(index);
					Singleton<StorageManager>.Instance.UpdateCommonCollection(LoadUpdateNetworkCall.UpdateUserSales);
				}
				GetComponent<UISprite>().alpha = 0.5f;
				Invoke("disableButton",0.5f);
				
				// Builds id_tier pairs joined by underscores. For example, cards 5 (tier 1) and 9
				// (tier 2) give "5_1_9_2_", and the Substring then drops the final underscore.
				// This needs at least one drawn card.
				string idArr = string.Empty;
				
				for(int i = 0; i < itemList.Count; i++)
				{
					idArr = idArr + itemList[i].m_Id + "_" + itemList[i].m_Tier + "_";
				}
				
				idArr = idArr.Substring(0, idArr.Length-1);
				
				// The gold balance reported is read after DeductGold, so it is the balance after
				// purchase. Pack indexes other than 0 to 3 post no event.
				if(packNum == 0)
					Singleton<CDMOEventPost>.Instance.PostInAppCurrencyInfo("gold", offer.DiscountPrice + string.Empty, "buy", "durable", "sale_popup", Singleton<CUserInventory>.Instance.UserProfile.Gold + string.Empty, Singleton<CUserInventory>.Instance.UserProfile.PlayerLevel + string.Empty, 0,"card_pack_bronze","1",  idArr);
				else if(packNum == 1)
					Singleton<CDMOEventPost>.Instance.PostInAppCurrencyInfo("gold", offer.DiscountPrice +string.Empty, "buy", "durable", "sale_popup", Singleton<CUserInventory>.Instance.UserProfile.Gold + string.Empty, Singleton<CUserInventory>.Instance.UserProfile.PlayerLevel + string.Empty, 0,"card_pack_silver","1", idArr);
				else if(packNum == 2)
					Singleton<CDMOEventPost>.Instance.PostInAppCurrencyInfo("gold", offer.DiscountPrice + string.Empty, "buy", "durable", "sale_popup", Singleton<CUserInventory>.Instance.UserProfile.Gold + string.Empty, Singleton<CUserInventory>.Instance.UserProfile.PlayerLevel + string.Empty, 0,"card_pack_gold","1",idArr);
				else if(packNum == 3)
					Singleton<CDMOEventPost>.Instance.PostInAppCurrencyInfo("gold", offer.DiscountPrice + string.Empty, "buy", "durable", "sale_popup", Singleton<CUserInventory>.Instance.UserProfile.Gold + string.Empty, Singleton<CUserInventory>.Instance.UserProfile.PlayerLevel + string.Empty, 0,"card_pack_legendary","1",  idArr);
			}
		}
	}
	
}
