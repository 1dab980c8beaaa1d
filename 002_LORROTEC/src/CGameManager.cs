/*
 * Drives the registered gameplay managers from one scene component. Managers join a static list
 * through AddManager, and this component's start, update, late update and fixed update hooks
 * forward to each manager in list order, then to the UI manager. Awake hands the component to
 * CGameFSM, and GetInstance looks managers up by type.
 */
using UnityEngine;
using System.Collections.Generic;

public class CGameManager : CObjectBehaviour
{
    #region public Properties

    /// <summary>
    /// Created lazily on first access, so AddManager works before any CGameManager exists.
    /// </summary>
    public static List<LORROTEC.CIGGameManager> ListOfGameManagers
    {
        get
        {
            if (m_lstAllManager == null)
            {
                m_lstAllManager = new List<LORROTEC.CIGGameManager>();
            }
            return m_lstAllManager;
        }
    }

    #endregion public Properties

    #region datamember's

    // use to update/ Late/ Fix update the different type of gameplay manager
    // process like network, physics
    private static List<LORROTEC.CIGGameManager> m_lstAllManager = null;

    #endregion datamember's

    #region UnityFucnion's

    void Awake()
    {
        DebugUtils.Log("Setting Game Manager for GameFSM ");
        CGameFSM.GameManager = this;
    }

    #endregion public Functions

    #region Public Functions

    /// <summary>
    /// Duplicates are not checked, so a manager added twice is started and updated twice per call.
    /// </summary>
    public static void AddManager(LORROTEC.CIGGameManager a_Manager)
    {
        ListOfGameManagers.Add(a_Manager);
    }

    protected override void OnStart()
    {
        base.OnStart();

        InitAllManagers();
    }

    /// <summary>
    /// Only managers added before OnStart get DoStart here; one added later still receives updates.
    /// Unlike the update loops, this loop does not skip null entries.
    /// </summary>
    void InitAllManagers()
    {
        if (m_lstAllManager != null)
        {
            for (int i = 0; i < m_lstAllManager.Count; i++)
            {
                m_lstAllManager[i].m_bGenuineStart = true;
                m_lstAllManager[i].DoStart();
            }
        }

        CUIManager.Instance.DoStart();
    }
    #region Implimentation

    // Update is called once per frame
    protected override void OnGameUpdate(float a_fDeltaTime)
    {
        base.OnGameUpdate(a_fDeltaTime);
        if (m_lstAllManager != null)
        {
            for (int i = 0; i < m_lstAllManager.Count; i++)
            {
                // Null entries are skipped rather than removed, so the list keeps its size.
                if (m_lstAllManager[i] != null)
                {
                    m_lstAllManager[i].GameUpdate(a_fDeltaTime);
                }
            }
        }

        CUIManager.Instance.GameUpdate(a_fDeltaTime);
    }

    protected override void OnLateGameUpdate(float a_fDeltaTime)
    {
        base.OnLateGameUpdate(a_fDeltaTime);
        if (m_lstAllManager != null)
        {
            for (int i = 0; i < m_lstAllManager.Count; i++)
            {
                if (m_lstAllManager[i] != null)
                {
                    m_lstAllManager[i].LateGameUpdate(a_fDeltaTime);
                }
            }
        }

        CUIManager.Instance.LateGameUpdate(a_fDeltaTime);
    }

    protected override void OnFixGameUpdate(float a_fDeltaTime)
    {
        base.OnFixGameUpdate(a_fDeltaTime);
        if (m_lstAllManager != null)
        {
            for (int i = 0; i < m_lstAllManager.Count; i++)
            {
                if (m_lstAllManager[i] != null)
                {
                    m_lstAllManager[i].FixGameUpdate(a_fDeltaTime);
                }
            }
        }

        CUIManager.Instance.FixGameUpdate(a_fDeltaTime);
    }


    protected override void OnStop()
    {
        base.OnStop();
    }

    #endregion
    #endregion

    /// <summary>
    /// Builds a predicate that matches managers of exactly the given manager's runtime type,
    /// whereas GetInstance also accepts subclasses.
    /// </summary>
    static System.Predicate<LORROTEC.CIGGameManager> ByManagerType(LORROTEC.CIGGameManager manager)
    {
        return delegate(LORROTEC.CIGGameManager manager_)
        {
            return manager.GetType() == manager_.GetType();
        };
    }
    
    /// <summary>
    /// Returns the first manager in list order whose type is T or derives from T, so with two
    /// matches the earlier-added one wins; with no match it logs an error and returns null.
    /// </summary>
    public static T GetInstance<T>() where T : LORROTEC.CIGGameManager
    {
        if (m_lstAllManager != null)
        {
            for (int i = 0; i < m_lstAllManager.Count; i++)
            {
                if (typeof(T).IsAssignableFrom(m_lstAllManager[i].GetType()))
                {
                    return (T)m_lstAllManager[i];
                }
            }
        }
        DebugUtils.Error("Did not find the manager :: " + typeof(T).ToString());
        return default(T);
    }
}
