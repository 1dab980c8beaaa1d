using System;
using System.Linq;
using UnityEngine;
using StateEvents = CGameState.StateEvents;
using PageId = CUIPage.EUIPageId;

namespace Example
{
    /// <summary>
    /// The scenes by build index, with the fewest root objects each needs (the scene files are not here):
    /// 0 the splash, 1 BaseScene, 2 the stadium (its avatar controller), 3/8 the loading scene, 4/6 the menu UI, 5/7 the game UI.
    /// A UI scene is a CUIPageHandler whose page list holds one blank prefab per page class; the one CUIManager of
    /// the run comes with the splash's persistent objects.
    /// </summary>
    public static class Scenes
    {
        public static void Register()
        {
            Engine.RegisterScene((int)CGameSettings.EGameScenes.None, CGameSettings.EGameScenes.None.ToString(), Splash);
            Engine.RegisterScene((int)CGameSettings.EGameScenes.BaseScene, CGameSettings.EGameScenes.BaseScene.ToString(), BaseScene);
            Engine.RegisterScene((int)CGameSettings.EGameScenes.GameScene_00, "GameScene", root => Child(root, CAvatarController.TAG, typeof(CAvatarController)).tag = CAvatarController.TAG);
            Engine.RegisterScene(3, CGameSettings.EGameScenes.LoadingScene.ToString(), Loading);
            Engine.RegisterScene(8, CGameSettings.EGameScenes.LoadingScene.ToString(), Loading);
            Engine.RegisterScene(4, CGameSettings.EGameScenes.MenuSceneUI.ToString(), MenuUI);
            Engine.RegisterScene(6, CGameSettings.EGameScenes.MenuSceneUI.ToString(), MenuUI);
            Engine.RegisterScene(5, CGameSettings.EGameScenes.GameSceneUI.ToString(), GameUI);
            Engine.RegisterScene(7, CGameSettings.EGameScenes.GameSceneUI.ToString(), GameUI);
            // The bowling markers' prefabs hold the script that keeps them on the pitch.
            foreach (string marker in new[] { "MARKER", "MARKER_ACCURACY" }) ((GameObject)Resources.Load("Prefabs/" + marker)).AddComponent<CMarkerAdjustment>();
            // The player prefab: a customisable body whose part objects are named by part and id (three heads, two hair
            // styles, a beard, the teams' logos).
            GameObject player = (GameObject)Resources.Load("Prefabs/Player");
            player.AddComponent<CCustomizePlayer>();
            foreach ((Type part, int count) in new[] { (typeof(CCustomizeHead), 3), (typeof(CCustomizeHair), 2), (typeof(CCustomizeBeard), 1), (typeof(CCustomizeLogo), CGameSettings.TOTAL_TEAMS) })
            {
                for (int i = 1; i <= count; i++) Child(player, part.Name.Substring("CCustomize".Length) + i, part);
            }
        }

        /// <summary>The splash: the ads manager and the UI manager (kept across scenes) and the script that switches to BaseScene.</summary>
        static void Splash(GameObject root)
        {
            new GameObject("AdsManager", typeof(CAdsManager));
            UnityEngine.Object.DontDestroyOnLoad(new GameObject("UIManager", typeof(CUIManager)));
            new GameObject("AdmofiAndroidManager", typeof(AdmofiAndroidManager)); // the ad SDK's callbacks reach it by name
            Child(root, "Splash", typeof(SplashScreen));
        }

        static void BaseScene(GameObject root)
        {
            Child(root, "GameFSM", typeof(CGameFSM), typeof(CGameFSMController));
            Sounds(Child(root, "GameManager", typeof(CGameManager), typeof(CGameSoundManager), typeof(CFTUEManager)));
            GameObject states = Child(root, "States");
            State<CNetworkLoadingState>(states, StateEvents.NETWORK_LOADING);
            State<CLoadingState>(states, StateEvents.LOADING_STATE);
            State<CMainMenuState>(states, StateEvents.MAINMENU_STATE);
            State<CFTUEStarterPackState>(states, StateEvents.FTUE_STARTER_PACK);
            State<CStoreState>(states, StateEvents.STORE_STATE);
            State<CWorldTourProgressionResultsState>(states, StateEvents.WORLD_TOUR_RESULTS_STATE);
            State<CWorldTourProgressionResultsState>(states, StateEvents.RESULT_STATE);
            State<CInningsEntryState>(states, StateEvents.FIRST_INNING_ENTRY_STATE);
            State<CInningsEntryState>(states, StateEvents.SECOND_INNING_ENTRY_STATE);
            State<CMatchSceneState>(states, StateEvents.HOME_TEAM_SELECTION_STATE);
            State<CMatchSceneState>(states, StateEvents.NETS_MAIN_MENU_STATE);
            State<CMatchPlayState>(states, StateEvents.GAMEPLAY_STATE);
            State<CMatchPlayState>(states, StateEvents.NETS_GAMEPLEY_STATE);
            PageState(states, StateEvents.LOGIN_STATE, PageId.LOGIN_PAGE);
            PageState(states, StateEvents.CROSS_PROMOTION_LOGIN_STATE, PageId.CROSS_PROMOTION_LOGIN_PAGE);
            PageState(states, StateEvents.CREATE_ACCOUNT_STATE, PageId.CREATE_ACCOUNT_PAGE);
            PageState(states, StateEvents.SETTINGS_STATE, PageId.SETTINGS_PAGE);
            PageState(states, StateEvents.CREDITS_AND_INFO_STATE, PageId.CREDITS_INFO_PAGE);
            PageState(states, StateEvents.PROFILE_STATE, PageId.PROFILE_LATEST_NEW_WIREFRAME);
            PageState(states, StateEvents.ACHIEVEMENTS_STATE, PageId.ACHIEVEMENTS_PAGE);
            PageState(states, StateEvents.LEADERBOARD_STATE, PageId.LEADER_BOARD_PAGE);
            PageState(states, StateEvents.DAILY_OBJECTIVE_STATE, PageId.DAILY_OBJECTIVE_PAGE);
            PageState(states, StateEvents.TEAMMANAGEMENT_STATE, PageId.TEAM_MANAGEMENT_PAGE);
            PageState(states, StateEvents.MULTI_PLAYER_MAIN_MENU_STATE, PageId.MULTIPLAYER_MAIN_MENU_PAGE);
            PageState(states, StateEvents.QUICKMATCH_MAIN_MENU_STATE, PageId.QUICK_MATCH_PAGE);
            PageState(states, StateEvents.FAV_TEAM_SELECTION_STATE, PageId.WHATS_YOUR_FAV_TEAM_PAGE);
            PageState(states, StateEvents.TEAMSELECTION_STATE, PageId.OPPONENT_SELECTION_AND_LOCATION_PAGE);
            PageState(states, StateEvents.PRACTICE_NETS_SETTINGS_PAGE_STATE, PageId.PRACTICE_NETS_SETTINGS_PAGE);
            PageState(states, StateEvents.ONLY_BATTING_TOURNAMENT_MAP_STATE, PageId.ONLY_BATTING_TOURNAMENT_MAP_PAGE);
            PageState(states, StateEvents.FIXTURE_STATE, PageId.TOURNAMENT_FIXTURE_PAGE);
            PageState<CWorldTourPageState>(states, StateEvents.WORLD_TOUR_MAIN_MAP_STATE, PageId.WORLD_TOUR_PROGRESSION_MAIN_MAP_PAGE);
            PageState(states, StateEvents.WORLD_TOUR_TROPHY_SELECT_STATE, PageId.WORLD_TOUR_PROGRESSION_TROPHY_SELECT_PAGE);
            PageState<CWorldTourPageState>(states, StateEvents.WORLD_TOUR_TROPHY_FIXTURE_STATE, PageId.WORLD_TOUR_PROGRESSION_TROPHY_FIXTURES_PAGE);
            PageState<CWorldTourPageState>(states, StateEvents.WORLD_TOUR_TEAM_SELECT_STATE, PageId.WORLD_TOUR_PROGRESSION_TEAM_SELECT_PAGE);
            PageState(states, StateEvents.WORLD_CUP_TEAM_SELECT_STATE, PageId.WORLD_CUP_TEAM_SELECT_PAGE);
            PageState<CWorldCupFixtureSelectState>(states, StateEvents.WORLD_CUP_FIXTURE_SELECT_STATE, PageId.WORLD_CUP_FIXTURE_SELECT_PAGE);
            PageState(states, StateEvents.WORLD_CUP_RANK_TABLE_STATE, PageId.WORLD_CUP_RANK_TABLE_PAGE);
            PageState(states, StateEvents.TOSS_STATE, PageId.TossSelectionPage);
            Child(root, "ModuleHandler", typeof(CGameModuleHandler), typeof(CInGameModuleHandler), typeof(CBatsmanModuleHandler),
                typeof(CFieldingModuleHandler), typeof(CBowlingModuleHandler), typeof(CBallModuleHandler), typeof(CCameraModuleHandler),
                typeof(CStumpsModuleHandler), typeof(CWicketKeeperModuleHandler));
        }

        /// <summary>
        /// The sound manager's entries: one a sound, a blank clip named after it on a source of its own; the
        /// background tracks are music and loop, the rest effects (the crowd's loop loops).
        /// </summary>
        static void Sounds(GameObject manager)
        {
            foreach (SoundType type in Enum.GetValues(typeof(SoundType)))
            {
                bool music = type <= SoundType.mus_cytera_cricket_card_battle_menu;
                manager.GetComponent<CGameSoundManager>().m_Sounds.Add(new Sound
                {
                    m_type = type, m_clip = new AudioClip { name = type.ToString() }, m_bLoop = music || type.ToString().EndsWith("_lp"),
                    m_Source = Child(manager, type.ToString(), typeof(AudioSource)).GetComponent<AudioSource>(),
                    m_SoundCategory = music ? ESoundCategory.MUSIC : ESoundCategory.EFFECT,
                });
            }
        }

        /// <summary>The loading scene: the progress bar that CSceneLoadingHandler looks for by name.</summary>
        static void Loading(GameObject root)
        {
            GameObject page = Child(root, "SCENE_LOADING", typeof(CSceneLoadingPage));
            Child(page, "ProgressBar", typeof(UIProgressBar));
            Child(Child(page, "TextPanel"), "Percentage", typeof(UILabel));
            Child(page, "Line", typeof(UITexture), typeof(CSceneLoadingLine));
        }

        static void MenuUI(GameObject root)
        {
            UIScene(root,
                MainMenuPage(), Page(typeof(CStorePage_new)), Page(typeof(CGenericPopupPage)),
                Page(typeof(CGenericPopupPage), PageId.GENERIC_GAME_QUIT_POPUP), Page(typeof(CLoadingPage)),
                Page(typeof(CAssetBundleDownloadedPopupPage)), Page(typeof(CSettingsPage)), CreditsPage(),
                Page(typeof(CProfilePage)), LeaderBoardPage(), Page(typeof(CMailPage)), AchievementsPage(),
                DailyBonusPage(), SuperStarPage(), SalePage(), Page(typeof(CPromotionalPopupPage)), Page(typeof(CWDSEntryPage)),
                Page(typeof(CFTUEStarterPackTap)), Page(typeof(CFTUEStarterPackOpen)), Page(typeof(CGameVersionCheckPopupPage)),
                Page(typeof(CGuestUserLoginDetails)), Page(typeof(CDataSyncPopupPage)), Page(typeof(CWhatsYourFavTeamPage)),
                Page(typeof(CTeamManagementNewPage)), Page(typeof(CQuickMatchMainMenuPage)), Page(typeof(CPracticeNetSelectionPage)), Page(typeof(COnlyBattingTournamentMapPage)),
                Page(typeof(CMultiplayerMainMenuPage), PageId.MULTIPLAYER_MAIN_MENU_PAGE), Page(typeof(COpponetSelectionAndLocationPage)),
                Page(typeof(CWorldTourProgressionMainMapPage)), Page(typeof(CWorldTourProgressionTrophySelectPage)),
                Page(typeof(CWorldTourProgressionTrophyFixturesPage)), TeamSelectPage(),
                Page(typeof(CWorldCupTeamSelectPage)), Page(typeof(CWorldCupFixtureSelectPage)), Page(typeof(CWorldCupTryAndBuyPage)),
                Page(typeof(CWorldTourAndCupResultsPage)), Page(typeof(CScorePage)), Page(typeof(CWorldCupRankTablePage)),
                Page(typeof(CObjectivePopUpPage)), Page(typeof(cFtueHowToPlay)), Page(typeof(cManagementFtue)), Page(typeof(CTossPage)),
                // Screens whose page class the files don't hold: a plain page with the id the prefab would carry.
                Page(typeof(CUIPage), PageId.DAILY_OBJECTIVE_PAGE), Page(typeof(CUIPage), PageId.CROSS_PROMOTION_PAGE),
                Page(typeof(CUIPage), PageId.LOGIN_PAGE),
                Page(typeof(CUIPage), PageId.CROSS_PROMOTION_LOGIN_PAGE), Page(typeof(CUIPage), PageId.CREATE_ACCOUNT_PAGE),
                Page(typeof(CUIPage), PageId.STADIUM_VIEW_PAGE), Page(typeof(CUIPage), PageId.WEATHER_REPORT_PAGE), Page(typeof(CUIPage), PageId.VERSUS_SCREEN));
        }

        /// <summary>
        /// The main menu; its prefab holds the daily objectives panel's three rows (name, gold, tick) and the free silver
        /// button (its collider and button on one object, the tap running FreeGold).
        /// </summary>
        static CUIPage MainMenuPage()
        {
            CMainMenuPage page = (CMainMenuPage)Page(typeof(CMainMenuPage));
            page.FreeSilverBut = page.FreeSilverButton.gameObject.AddComponent<UIButton>();
            page.FreeSilverBut.onClick.Add(new EventDelegate(page, "FreeGold"));
            for (int i = 0; i < CObjectiveAndAchievementSaveData.DAILY_OBJECTIVE_COUNT; i++)
            {
                GameObject row = Child(page.m_DailyObjectivePanel, "Objective" + i);
                page.m_ListDailyObjectivesText.Add(Child(row, "Name", typeof(UILabel)).GetComponent<UILabel>());
                page.m_ListDailyObjectivesGoldText.Add(Child(row, "Gold", typeof(UILabel)).GetComponent<UILabel>());
                page.m_ListDailyObjectivesCheckMark.Add(Child(row, "Tick", typeof(UIToggle)).GetComponent<UIToggle>());
            }
            return page;
        }

        /// <summary>The world tour's team selection; its grid item prefab is a card that the player taps.</summary>
        static CUIPage TeamSelectPage()
        {
            CUIPage page = Page(typeof(CWorldTourProgressionTeamSelectPage));
            GridItem(page, typeof(BoxCollider), typeof(UIEventTrigger), typeof(CCardData), typeof(CCardCDMHandler)).GetComponent<CCardData>().m_CardTypeSprite = Sprites(5);
            return page;
        }

        /// <summary>The achievements page; its grid element prefab is an achievement strip.</summary>
        static CUIPage AchievementsPage()
        {
            CAchievementsPage page = (CAchievementsPage)Page(typeof(CAchievementsPage));
            page.m_AchievementsGridElement.AddComponent<CAchievementsGridElementData>();
            return page;
        }

        /// <summary>The leaderboard; its grid item prefab is a row.</summary>
        static CUIPage LeaderBoardPage()
        {
            CUIPage page = Page(typeof(CLeaderBoardPage));
            GridItem(page, typeof(CLeaderBoardRow));
            return page;
        }

        /// <summary>The daily bonus grid; its grid item prefab is a cell with its reward's label.</summary>
        static CUIPage DailyBonusPage()
        {
            CUIPage page = Page(typeof(CDailyBonusGridUI));
            Child(GridItem(page), "Reward", typeof(UILabel));
            return page;
        }

        /// <summary>The superstar of the day; its card (with its collider) shows the five tiers' sprites.</summary>
        static CUIPage SuperStarPage()
        {
            CSuperStarOfTheDay page = (CSuperStarOfTheDay)Page(typeof(CSuperStarOfTheDay));
            page.m_PlayerCard.gameObject.AddComponent<BoxCollider>();
            page.m_PlayerCard.m_CardTypeSprite = Sprites(5);
            return page;
        }

        /// <summary>
        /// The sale popup; its grid item prefab is an offer with the views SaleItem shows: a card, a card pack
        /// (five pack sprites), and the gold and silver packs (sprite, title and count; four silver box sprites). The offer
        /// is its buy button: its collider and a button whose tap runs BuyDiscountItem.
        /// </summary>
        static CUIPage SalePage()
        {
            CUIPage page = Page(typeof(CSalePopupUI), PageId.SALES_POPUP);
            SaleItem item = GridItem(page, typeof(SaleItem), typeof(UISprite), typeof(BoxCollider), typeof(UIButton)).GetComponent<SaleItem>();
            item.BuyButton = item.GetComponent<BoxCollider>();
            item.GetComponent<UIButton>().onClick.Add(new EventDelegate(item, "BuyDiscountItem"));
            Child(item.Card, "Card", typeof(BoxCollider), typeof(CCardData)).GetComponent<CCardData>().m_CardTypeSprite = Sprites(5);
            foreach (GameObject pack in new[] { item.GoldPack, item.SilverPack })
            {
                GameObject view = Child(pack, "Pack");
                Child(view, "GoldSprite", pack == item.GoldPack ? typeof(UISprite) : typeof(UI2DSprite));
                Child(view, "TitleLabel", typeof(UILabel));
                Child(view, "CountLabel", typeof(UILabel));
            }
            item.CardsArray = Sprites(5);
            item.SilverBoxArray = Sprites(4);
            return page;
        }

        /// <summary>A page's list element prefab (its m_GridItem), holding these scripts.</summary>
        static GameObject GridItem(CUIPage page, params Type[] scripts)
        {
            GameObject item = Engine.CreatePrefab(page.GetType().Name + "Item", scripts);
            page.GetType().GetField("m_GridItem").SetValue(page, item);
            return item;
        }

        static Sprite[] Sprites(int count)
        {
            return Enumerable.Range(0, count).Select(i => new Sprite()).ToArray();
        }

        /// <summary>The credits page; its prefab holds the service address that its mail button sends to.</summary>
        static CUIPage CreditsPage()
        {
            CCreditsAndInfoPage page = (CCreditsAndInfoPage)Page(typeof(CCreditsAndInfoPage));
            page.m_ServiceMailLabel.text = "support@cricketgame.example";
            return page;
        }

        static void GameUI(GameObject root)
        {
            UIScene(root,
                Page(typeof(CInGameScoreHudPage)), Page(typeof(CScorePage)), Page(typeof(CNewWinLose)), Page(typeof(CPauseMenuPage)),
                Page(typeof(CRunningControlPage)), Page(typeof(CTossPage)), Page(typeof(CBatsmanEntryPage)), Page(typeof(CTeamStrengthManager)),
                Page(typeof(cBattingFtue)), Page(typeof(cBowlingFtue)),
                Page(typeof(CGenericPopupPage)), Page(typeof(CGenericPopupPage), PageId.GENERIC_GAME_QUIT_POPUP),
                Page(typeof(CObjectivePopUpPage)), Page(typeof(CZoomInBounceAnimation), PageId.IGZoomInOutBounceObject),
                Page(typeof(CBattingControlPage)), Page(typeof(CBowlingControlPage)), Page(typeof(CBowlingNoBallControlPage)),
                Page(typeof(CBattingOrderSelectionPage)), Page(typeof(CBowlingOrderSelectionPage)),
                // Screens whose page class the files don't hold: a plain page with the id the prefab would carry.
                Page(typeof(CUIPage), PageId.SKIP));
        }

        static void UIScene(GameObject root, params CUIPage[] pages)
        {
            GameObject uiRoot = Child(root, "UIRoot", typeof(UIRoot), typeof(CUIRoot));
            Child(uiRoot, "Camera", typeof(UICamera));
            CUIPageHandler handler = Child(root, "PageHandler", typeof(CUIPageHandler)).GetComponent<CUIPageHandler>();
            handler.m_listOfPages.AddRange(pages);
        }

        /// <summary>
        /// The store page prefab: the scripts its pop-ups, card pack area and list elements hold; the tab buttons
        /// Tab1..Tab6 and the tier buttons (named as the page parses them); the gold, silver, inventory and cards tabs'
        /// contents hold what they show (the cards tab: the catalogue, a card item per player, and the filters).
        /// </summary>
        static void StorePage(CUIPage page)
        {
            CStorePage_new store = (CStorePage_new)page;
            for (int i = 1; i <= 6; i++)
            {
                store.m_Tabs.Add(Button(page.gameObject, "Tab" + i, page, "OnTabClicked"));
            }
            foreach (string tier in new[] { "All", "Bronze", "Silver", "Gold", "Platinum", "Legendary" })
            {
                Button(store.tierGrid.gameObject, tier, page, "OnTierSelected");
            }
            foreach ((Component part, GameObject content) in new (Component, GameObject)[] { (store.m_GoldGrid, store.goldContent), (store.m_SilverGrid, store.silverContent),
                (store.m_InventorySlot_Price_Label, store.inventoryContent), (store.cardScrollView, store.cardGrid.gameObject), (store.cardGrid, store.cardContent),
                (store.tierGrid, store.cardContent), (store.countryGrid, store.cardContent) })
            {
                part.transform.SetParent(content.transform, false);
            }
            store.cardScrollView.m_CardItem = Engine.CreatePrefab("CardItem", typeof(BoxCollider), typeof(UIEventTrigger), typeof(CCardData), typeof(CCardCDMHandler));
            store.cardScrollView.m_CardItem.GetComponent<CCardData>().m_CardTypeSprite = Sprites(5);
            store.cardScrollView.m_CardItem.GetComponent<CCardData>().m_PriceTagSprite.sprite2D = new Sprite();
            Hold(page, "m_CountryGridElement", typeof(CCountryName));
            Hold(page, "m_CardPackObject", typeof(CStoreCardPackPurchase));
            Hold(page, "m_GoldButtonObject", typeof(CGoldButtonsContents));
            Hold(page, "m_SilverButtonObject", typeof(CSilverButtonsContents));
            CCardPackContainerScript container = (CCardPackContainerScript)Hold(page, "m_CardPackContainer", typeof(CCardPackContainerScript));
            for (int i = 0; i < 5; i++)
            {
                CCardData card = Child(container.gameObject, "Card" + i, typeof(BoxCollider), typeof(CCardData), typeof(CCardCDMHandler)).GetComponent<CCardData>();
                card.m_CardTypeSprite = new[] { new Sprite(), new Sprite(), new Sprite(), new Sprite(), new Sprite() };
                container.m_CardSlots.Add(card);
            }
            Hold(page, "m_BuyConfirmation_PopUp", typeof(CBuyConfirmationScript));
            Hold(page, "m_Error_PopUp", typeof(CPopUpErrorScript));
            Hold(page, "m_PurchaseSuccessed_PopUp", typeof(CPurchaseSuccessfullScript));
        }

        /// <summary>A named button whose tap runs target.method, as the prefab's onClick would.</summary>
        static GameObject Button(GameObject parent, string name, MonoBehaviour target, string method)
        {
            GameObject button = Child(parent, name, typeof(UIButton));
            button.GetComponent<UIButton>().onClick.Add(new EventDelegate(target, method));
            return button;
        }

        /// <summary>Adds a script to the object that a page's field refers to (a GameObject or a component's object).</summary>
        static Component Hold(Component page, string field, Type script)
        {
            object value = page.GetType().GetField(field).GetValue(page);
            return (value as GameObject ?? ((Component)value).gameObject).AddComponent(script);
        }

        /// <summary>A page prefab; the id is what the prefab would hold for pages that don't set it themselves.</summary>
        static CUIPage Page(Type type, PageId id = PageId.NONE_PAGE)
        {
            CUIPage page = (CUIPage)Engine.CreatePrefab(type.Name, type).GetComponent(type);
            page.m_PageId = id;
            if (page is CStorePage_new) StorePage(page);
            return page;
        }

        static void State<T>(GameObject parent, StateEvents stateEvent) where T : CGameState
        {
            Child(parent, stateEvent.ToString(), typeof(T)).GetComponent<T>().m_stateEvent = stateEvent;
        }

        static void PageState<T>(GameObject parent, StateEvents stateEvent, PageId page) where T : CPageState
        {
            State<T>(parent, stateEvent);
            parent.transform.Find(stateEvent.ToString()).GetComponent<T>().m_PageId = page;
        }

        static void PageState(GameObject parent, StateEvents stateEvent, PageId page)
        {
            PageState<CPageState>(parent, stateEvent, page);
        }

        static GameObject Child(GameObject parent, string name, params Type[] components)
        {
            GameObject child = new GameObject(name, components);
            child.transform.SetParent(parent.transform, false);
            return child;
        }
    }

    /// <summary>What the splash scene's script does: switch from the splash to BaseScene.</summary>
    public class SplashScreen : MonoBehaviour
    {
        void Start()
        {
            MBSingleton<CSceneLoadingHandler>.Instance.SwitchLevel(CGameSettings.EGameScenes.None, CGameSettings.EGameScenes.BaseScene);
        }
    }
}
