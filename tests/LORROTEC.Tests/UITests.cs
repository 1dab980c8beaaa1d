/*
 * Drives UI components from outside by sending UICamera taps and notifications and stepping time
 * with Engine.RunFrame, then checks scale, position, click counts and what CUIManager has
 * registered. The first test checks a button's press animation and click timing; the second checks
 * that pages requested or withdrawn before they load are handled once they register and GameUpdate
 * runs. Each test destroys what it made.
 */
using UnityEngine;
using Xunit;

public class UITests
{
    [Fact]
    public void AnimatedButtonTapShrinksThenGrowsBackBeforeItsClickRunsAndAShiftingButtonLetGoOffItComesBackToItsPlace()
    {
        GameObject go = new GameObject("PlayButton", typeof(AnimatedButton));
        int clicks = 0;
        EventDelegate.Add(go.GetComponent<AnimatedButton>().onClick, () => clicks++);

        UICamera.Tap(go);
        // One 0.05-second frame lands mid-animation, so the button is already shrunk and the click
        // has not fired yet.
        Engine.RunFrame(0.05f);
        Assert.Equal(0, clicks);
        Assert.True(go.transform.localScale.x < 1f);

        // Twenty more frames add a full second, which is enough for the animation to end, fire the
        // click exactly once and restore the scale.
        for (int i = 0; i < 20; i++)
        {
            Engine.RunFrame(0.05f);
        }
        Assert.Equal(1, clicks);
        Assert.Equal(Vector3.one, go.transform.localScale);
        Object.DestroyImmediate(go);

        // A back or next button, whose press shifts it aside, let go off it mid-shift comes back to its place.
        foreach (System.Type type in new[] { typeof(AnimatedBackHomeButton), typeof(AnimatedNextButton) })
        {
            GameObject shifting = new GameObject("BackButton", type);
            shifting.transform.localPosition = new Vector3(100f, 20f, 0f);
            // Marking the object as the current touch lets the handlers treat it as pressed; the
            // press, drag out and release sequence models letting go off the button.
            UICamera.currentTouch = shifting;
            UICamera.Notify(shifting, "OnPress", true);
            UICamera.Notify(shifting, "OnDragOut", null);
            UICamera.Notify(shifting, "OnPress", false);
            UICamera.currentTouch = null;
            for (int i = 0; i < 20; i++)
            {
                Engine.RunFrame(0.05f);
            }
            Assert.Equal(new Vector3(100f, 20f, 0f), shifting.transform.localPosition);
            Object.DestroyImmediate(shifting);
        }
    }

    [Fact]
    public void UIManagerPutsUpAPageAskedForBeforeItLoadedAndTakesPagesDown()
    {
        GameObject scene = new GameObject("UIScene", typeof(CUIManager));
        CUIManager manager = scene.GetComponent<CUIManager>();
        CUIPage shown = null;

        // Settings is requested, and store is requested then withdrawn, before either page exists,
        // so only settings should come up on the next GameUpdate.
        manager.AddPage(CUIPage.EUIPageId.SETTINGS_PAGE, page => shown = page);
        manager.AddPage(CUIPage.EUIPageId.STORE_PAGE);
        manager.RemovePage(CUIPage.EUIPageId.STORE_PAGE);
        CUIPage settings = LoadPage(scene, CUIPage.EUIPageId.SETTINGS_PAGE);
        CUIPage store = LoadPage(scene, CUIPage.EUIPageId.STORE_PAGE);
        Assert.False(manager.IsPageActive(CUIPage.EUIPageId.SETTINGS_PAGE));
        manager.GameUpdate(0.05f);

        Assert.Same(settings, shown);
        Assert.Same(settings, manager.GetPageByEnum(CUIPage.EUIPageId.SETTINGS_PAGE));
        Assert.False(manager.IsPageActive(CUIPage.EUIPageId.STORE_PAGE));

        manager.RemovePage(CUIPage.EUIPageId.SETTINGS_PAGE);
        Assert.Null(manager.GetPageByEnum(CUIPage.EUIPageId.SETTINGS_PAGE));
        // Taking a page down moves it off its default position.
        Assert.NotEqual(settings.DefaultLocalPosition, settings.transform.localPosition);

        Object.DestroyImmediate(store.gameObject);
        Assert.False(manager.AvailableUIPageDictionary.ContainsKey(CUIPage.EUIPageId.STORE_PAGE));
        // A second page of an id already loaded is not registered, and its going leaves the first registered.
        Object.DestroyImmediate(LoadPage(scene, CUIPage.EUIPageId.SETTINGS_PAGE).gameObject);
        Assert.Same(settings, manager.AvailableUIPageDictionary[CUIPage.EUIPageId.SETTINGS_PAGE]);
        Object.DestroyImmediate(scene);
    }

    /// <summary>A page of a UI scene, with the id its prefab holds, registering itself as it wakes.</summary>
    static CUIPage LoadPage(GameObject scene, CUIPage.EUIPageId id)
    {
        GameObject go = new GameObject(id.ToString());
        // The object stays inactive until the id is set, because Unity runs Awake, where the page
        // registers, only once the object becomes active.
        go.SetActive(false);
        go.transform.SetParent(scene.transform);
        CUIPage page = go.AddComponent<CUIPage>();
        page.m_PageId = id;
        go.SetActive(true);
        return page;
    }
}
