/*
 * Turns a commentary event into one spoken clip played through the shared CGameFSM.Instance, and
 * declares the game-mode list, a per-team results record and the physics layer numbers used
 * elsewhere in the partial class. For events with several clips, PlayCommentary rolls an integer
 * with UnityEngine.Random.Range and a nested switch maps that roll to a clip, so the roll range
 * alone decides which clips can play. Events with one clip skip the roll, and several events have
 * empty cases and stay silent. Nothing here keeps state between calls, so each call is independent
 * of the last.
 */
using System;
using UnityEngine;

#region CGameFSM class
public partial class CGameFSM : CFSM
{
	#region enumeration
	/// <summary>
	/// Members are numbered from 0 in order, so QuickMatch is 1, Nets is 10 and OnlyBatting is 14;
	/// None, at 0, is also what an unassigned field of this type holds. Inserting a member mid-list
	/// renumbers every one after it, which changes any place the numeric value is stored or
	/// compared.
	/// </summary>
	public enum EGameMode
	{
		None = 0,
        QuickMatch,
        CareerMode,
        Multiplayer,
        Test,
        Store,
        CardDeckManagement,
        DailyObjective,
        WorldTour,
        ManageTeam,
        Nets,
        NetworkLoading,
        WorldCup,
        HowToPlay,
        OnlyBatting
	}
	
	#endregion


	#region datamember's

    /// <summary>
    /// Maps a commentary event to one spoken clip. Most events pick a clip at random so repeats
    /// sound less alike. Events with an empty case play nothing.
    /// </summary>
    public void PlayCommentary(CGameSoundManager.CommentaryType type)
    {
        // Every clip is played through the shared CGameFSM.Instance rather than this object, so
        // the singleton must exist before any commentary is requested.
        switch (type)
        {
            // An entering batsman triggers no clip; the empty block goes straight to break.
            case CGameSoundManager.CommentaryType.batsmenentry:
                {
                }
                break;

            case CGameSoundManager.CommentaryType.bowled:
                {
                    // Random.Range with int arguments excludes the upper bound, so rand here is 1
                    // to 5.
                    int rand = UnityEngine.Random.Range(1, 6);
                    // The roll alone picks the clip, each reachable one equally, so a roll of 3
                    // plays Commentary_bowled_3. UnityEngine.Random is written out in full because
                    // the file also imports System, whose Random class would make a bare Random
                    // ambiguous.
                    switch (rand)
                    {
                        // Cases compare against the roll's exact integer, so a clip plays only if
                        // the Range bounds can produce its number; the upper bound is exclusive,
                        // so five clips numbered 1 to 5 need Range(1, 6).
                        case 1:
                            CGameFSM.Instance.PlayIngameEventSounds(SoundType.Commentary_bowled_1);
                            break;

                        case 2:
                            CGameFSM.Instance.PlayIngameEventSounds(SoundType.Commentary_bowled_2);
                            break;

                        case 3:
                            CGameFSM.Instance.PlayIngameEventSounds(SoundType.Commentary_bowled_3);
                            break;

                        case 4:
                            CGameFSM.Instance.PlayIngameEventSounds(SoundType.Commentary_bowled_4);
                            break;

                        case 5:
                            CGameFSM.Instance.PlayIngameEventSounds(SoundType.Commentary_bowled_5);
                            break;

                        case 6:
                            CGameFSM.Instance.PlayIngameEventSounds(SoundType.Commentary_bowled_6);
                            break;
                    }
                }
                // Each case section ends in break because C# forbids running from one non-empty
                // case section into the next.
                break;

            case CGameSoundManager.CommentaryType.byerun:
                {
                    // The int overload of Range returns a value in [1, 2), so rand is always 1
                    // here.
                    int rand = UnityEngine.Random.Range(1, 2);
                    // A bye therefore always plays Commentary_byes_1.
                    switch (rand)
                    {
                        case 1:
                            CGameFSM.Instance.PlayIngameEventSounds(SoundType.Commentary_byes_1);
                            break;

                        case 2:
                            CGameFSM.Instance.PlayIngameEventSounds(SoundType.Commentary_byes_2);
                            break;
                    }

                }
                break;

            case CGameSoundManager.CommentaryType.caught:
                {
                    // Range(1, 6) yields 1 to 5, each with equal chance.
                    int rand = UnityEngine.Random.Range(1, 6);
                    // A caught dismissal plays one of five clips with a one-in-five chance each; a
                    // roll of 5 plays Commentary_caught_5.
                    switch (rand)
                    {
                        case 1:
                            CGameFSM.Instance.PlayIngameEventSounds(SoundType.Commentary_caught_1);
                            break;

                        case 2:
                            CGameFSM.Instance.PlayIngameEventSounds(SoundType.Commentary_caught_2);
                            break;

                        case 3:
                            CGameFSM.Instance.PlayIngameEventSounds(SoundType.Commentary_caught_3);
                            break;

                        case 4:
                            CGameFSM.Instance.PlayIngameEventSounds(SoundType.Commentary_caught_4);
                            break;

                        case 5:
                            CGameFSM.Instance.PlayIngameEventSounds(SoundType.Commentary_caught_5);
                            break;

                        case 6:
                            CGameFSM.Instance.PlayIngameEventSounds(SoundType.Commentary_caught_6);
                            break;
                    }
                }
                break;

            case CGameSoundManager.CommentaryType.century:
                {
                    // Range(1, 2) returns only 1.
                    int rand = UnityEngine.Random.Range(1, 2);
                    // Every century therefore plays Commentary_century_1.
                    switch (rand)
                    {
                        case 1:
                            CGameFSM.Instance.PlayIngameEventSounds(SoundType.Commentary_century_1);
                            break;

                        case 2:
                            CGameFSM.Instance.PlayIngameEventSounds(SoundType.Commentary_century_1);
                            break;
                    }
                }
                break;

            // A dot ball is silent, since the case has no body.
            case CGameSoundManager.CommentaryType.dotball:
                {
                }
                break;

            case CGameSoundManager.CommentaryType.doublecentury:
                {
                    // Range(1, 3) yields 1 or 2.
                    int rand = UnityEngine.Random.Range(1, 3);
                    // A roll of 1 plays Commentary_doublecentury1 and a roll of 2 plays
                    // Commentary_doublecentury2, each about half the time.
                    switch (rand)
                    {
                        case 1:
                            CGameFSM.Instance.PlayIngameEventSounds(SoundType.Commentary_doublecentury1);
                            break;

                        case 2:
                            CGameFSM.Instance.PlayIngameEventSounds(SoundType.Commentary_doublecentury2);
                            break;

                        case 3:
                            CGameFSM.Instance.PlayIngameEventSounds(SoundType.Commentary_doublecentury3);
                            break;
                    }
                }
                break;

            // A draw always plays the same single clip, with no random pick.
            case CGameSoundManager.CommentaryType.draw:
                {
                    CGameFSM.Instance.PlayIngameEventSounds(SoundType.Commentary_draw1);
                }
                break;

            // Like the other empty cases, fieldersenrty plays nothing.
            case CGameSoundManager.CommentaryType.fieldersenrty:
                {
                }
                break;

            case CGameSoundManager.CommentaryType.four:
                {
                        // Range(1, 5) yields 1 to 4.
                        int rand = UnityEngine.Random.Range(1, 5);
                        // Each of the four reachable clips plays about a quarter of the time; a
                        // roll of 2 plays Commentary_four2.
                        switch (rand)
                        {
                            case 1:
                                CGameFSM.Instance.PlayIngameEventSounds(SoundType.Commentary_four1);
                                break;

                            case 2:
                                CGameFSM.Instance.PlayIngameEventSounds(SoundType.Commentary_four2);
                                break;

                            case 3:
                                CGameFSM.Instance.PlayIngameEventSounds(SoundType.Commentary_four3);
                                break;

                            case 4:
                                CGameFSM.Instance.PlayIngameEventSounds(SoundType.Commentary_four4);
                                break;

                            case 5:
                                CGameFSM.Instance.PlayIngameEventSounds(SoundType.Commentary_four5);
                                break;
                        }
                }
                break;

            case CGameSoundManager.CommentaryType.freehit:
                {
                    // Range(1, 2) returns only 1.
                    int rand = UnityEngine.Random.Range(1, 2);
                    // A free hit therefore always plays Commentary_freehit1.
                    switch (rand)
                    {
                        case 1:
                            CGameFSM.Instance.PlayIngameEventSounds(SoundType.Commentary_freehit1);
                            break;

                        case 2:
                            CGameFSM.Instance.PlayIngameEventSounds(SoundType.Commentary_freehit2);
                            break;
                    }
                }
				
                break;

            // goodfielding has no clip and stays silent.
            case CGameSoundManager.CommentaryType.goodfielding:
                {
                }
				
                break;

            case CGameSoundManager.CommentaryType.halfcentury:
                {
                    // Range(1, 2) returns only 1.
                    int rand = UnityEngine.Random.Range(1, 2);
                    // A half century therefore always plays Commentary_halfcentury_1.
                    switch (rand)
                    {
                        case 1:
                            CGameFSM.Instance.PlayIngameEventSounds(SoundType.Commentary_halfcentury_1);
                            break;

                        case 2:
                            CGameFSM.Instance.PlayIngameEventSounds(SoundType.Commentary_halfcentury_1);
                            break;
                    }
                }
                break;

            case CGameSoundManager.CommentaryType.hattrick:
                {
                    // Range(1, 2) returns only 1.
                    int rand = UnityEngine.Random.Range(1, 2);
                    // A hat-trick therefore always plays Commentary_hattrick1.
                    switch (rand)
                    {
                        case 1:
                            CGameFSM.Instance.PlayIngameEventSounds(SoundType.Commentary_hattrick1);
                            break;

                        case 2:
                            CGameFSM.Instance.PlayIngameEventSounds(SoundType.Commentary_hattrick2);
                            break;
                    }
                }
                break;

            case CGameSoundManager.CommentaryType.lbw:
                {
                    // Range(1, 3) yields 1 or 2.
                    int rand = UnityEngine.Random.Range(1, 3);
                    // An lbw plays Commentary_lbw1 or Commentary_lbw2 with equal chance.
                    switch (rand)
                    {
                        case 1:
                            CGameFSM.Instance.PlayIngameEventSounds(SoundType.Commentary_lbw1);
                            break;

                        case 2:
                            CGameFSM.Instance.PlayIngameEventSounds(SoundType.Commentary_lbw2);
                            break;

                        case 3:
                            CGameFSM.Instance.PlayIngameEventSounds(SoundType.Commentary_lbw3);
                            break;
                    }
                }
                break;

            case CGameSoundManager.CommentaryType.lose:
                {
                    // Range(1, 5) yields 1 to 4.
                    int rand = UnityEngine.Random.Range(1, 5);
                    // A loss picks among four clips, one in four each; a roll of 4 plays
                    // Commentary_lose4.
                    switch (rand)
                    {
                        case 1:
                            CGameFSM.Instance.PlayIngameEventSounds(SoundType.Commentary_lose1);
                            break;

                        case 2:
                            CGameFSM.Instance.PlayIngameEventSounds(SoundType.Commentary_lose2);
                            break;

                        case 3:
                            CGameFSM.Instance.PlayIngameEventSounds(SoundType.Commentary_lose3);
                            break;

                        case 4:
                            CGameFSM.Instance.PlayIngameEventSounds(SoundType.Commentary_lose4);
                            break;

                        case 5:
                            CGameFSM.Instance.PlayIngameEventSounds(SoundType.Commentary_lose5);
                            break;
                    }
                }
                break;

            // A new batsman coming in plays nothing.
            case CGameSoundManager.CommentaryType.newbatsmenentry:
                {
                }
                break;

            // A no ball always plays the same single clip.
            case CGameSoundManager.CommentaryType.noball:
                {
                    CGameFSM.Instance.PlayIngameEventSounds(SoundType.Commentary_noball_1);
                }
                break;

            case CGameSoundManager.CommentaryType.onerun:
                {
                    // Range(1, 3) yields 1 or 2.
                    int rand = UnityEngine.Random.Range(1, 3);
                    // A single plays Commentary_onerun_1 or Commentary_onerun_2, about half the
                    // time each.
                    switch (rand)
                    {
                        case 1:
                            CGameFSM.Instance.PlayIngameEventSounds(SoundType.Commentary_onerun_1);
                            break;

                        case 2:
                            CGameFSM.Instance.PlayIngameEventSounds(SoundType.Commentary_onerun_2);
                            break;

						case 3:
						    CGameFSM.Instance.PlayIngameEventSounds(SoundType.Commentary_onerun_3);
						break;
                    }
                }
				
                break;

            case CGameSoundManager.CommentaryType.runout:
                {
                    // Range(1, 5) yields 1 to 4.
                    int rand = UnityEngine.Random.Range(1, 5);
                    // A run out picks one of four clips evenly; a roll of 1 plays
                    // Commentary_runout_1.
                    switch (rand)
                    {
                        case 1:
                            CGameFSM.Instance.PlayIngameEventSounds(SoundType.Commentary_runout_1);
                            break;

                        case 2:
                            CGameFSM.Instance.PlayIngameEventSounds(SoundType.Commentary_runout_2);
                            break;

                        case 3:
                            CGameFSM.Instance.PlayIngameEventSounds(SoundType.Commentary_runout_3);
                            break;

                        case 4:
                            CGameFSM.Instance.PlayIngameEventSounds(SoundType.Commentary_runout_4);
                            break;

                        case 5:
                            CGameFSM.Instance.PlayIngameEventSounds(SoundType.Commentary_runout_5);
                            break;
                    }
                }
                break;

            case CGameSoundManager.CommentaryType.six:
                {
                        // Range(1, 6) yields 1 to 5.
                        int rand = UnityEngine.Random.Range(1, 6);
                        // A six plays one of five clips, each about a fifth of the time; a roll of
                        // 4 plays Commentary_six4.
                        switch (rand)
                        {
                            case 1:
                                CGameFSM.Instance.PlayIngameEventSounds(SoundType.Commentary_six1);
                                break;

                            case 2:
                                CGameFSM.Instance.PlayIngameEventSounds(SoundType.Commentary_six2);
                                break;

                            case 3:
                                CGameFSM.Instance.PlayIngameEventSounds(SoundType.Commentary_six3);
                                break;

                            case 4:
                                CGameFSM.Instance.PlayIngameEventSounds(SoundType.Commentary_six4);
                                break;

                            case 5:
                                CGameFSM.Instance.PlayIngameEventSounds(SoundType.Commentary_six5);
                                break;

                            case 6:
                                CGameFSM.Instance.PlayIngameEventSounds(SoundType.Commentary_six6);
                                break;
						}
                }
                break;

            case CGameSoundManager.CommentaryType.teamcentury:
                {
                    // Range(1, 2) returns only 1.
                    int rand = UnityEngine.Random.Range(1, 2);
                    // A team century therefore always plays Commentary_teamcentury1.
                    switch (rand)
                    {
                        case 1:
                            CGameFSM.Instance.PlayIngameEventSounds(SoundType.Commentary_teamcentury1);
                            break;

                        case 2:
                            CGameFSM.Instance.PlayIngameEventSounds(SoundType.Commentary_teamcentury2);
                            break;
                    }
                }
                break;

            // Team milestones below play one fixed clip each, with no random pick.
            case CGameSoundManager.CommentaryType.teamdoublecentury:
                {
                    CGameFSM.Instance.PlayIngameEventSounds(SoundType.Commentary_teamdoublecentury);
                }
                break;

            case CGameSoundManager.CommentaryType.teamhalfcentury:
                {
                    CGameFSM.Instance.PlayIngameEventSounds(SoundType.Commentary_teamhalfcentury1);
                }
                break;

            // This event plays the Commentary_teamcentury2 clip.
            case CGameSoundManager.CommentaryType.teamtripelcentury:
                {
                    CGameFSM.Instance.PlayIngameEventSounds(SoundType.Commentary_teamcentury2);
                }
                break;

            case CGameSoundManager.CommentaryType.tournamentwin:
                {
                    // Range(1, 2) returns only 1.
                    int rand = UnityEngine.Random.Range(1, 2);
                    // A tournament win therefore always plays Commentary_tournamentwin1.
                    switch (rand)
                    {
                        case 1:
                            CGameFSM.Instance.PlayIngameEventSounds(SoundType.Commentary_tournamentwin1);
                            break;

                        case 2:
                            CGameFSM.Instance.PlayIngameEventSounds(SoundType.Commentary_tournamentwin2);
                            break;
                    }
                }
                break;

            // Three runs play the single Commentary_threerun clip with no roll.
            case CGameSoundManager.CommentaryType.treerun:
                {
                    CGameFSM.Instance.PlayIngameEventSounds(SoundType.Commentary_threerun);
                }
                break;

            case CGameSoundManager.CommentaryType.tworun:
                {
                    // Range(1, 4) yields 1 to 3.
                    int rand = UnityEngine.Random.Range(1, 4);
                    // Two runs pick among three clips, about a third of the time each; a roll of 3
                    // plays Commentary_tworun3.
                    switch (rand)
                    {
                        case 1:
                            CGameFSM.Instance.PlayIngameEventSounds(SoundType.Commentary_tworun1);
                            break;

                        case 2:
                            CGameFSM.Instance.PlayIngameEventSounds(SoundType.Commentary_tworun2);
                            break;

                        case 3:
                            CGameFSM.Instance.PlayIngameEventSounds(SoundType.Commentary_tworun3);
                            break;

                        case 4:
                            CGameFSM.Instance.PlayIngameEventSounds(SoundType.Commentary_tworun4);
                            break;
                    }
                }
                break;

            case CGameSoundManager.CommentaryType.wideball:
                {
                    // Range(1, 3) yields 1 or 2.
                    int rand = UnityEngine.Random.Range(1, 3);
                    // A wide plays Commentary_wide_1 or Commentary_wide_2 with equal chance.
                    switch (rand)
                    {
                        case 1:
                            CGameFSM.Instance.PlayIngameEventSounds(SoundType.Commentary_wide_1);
                            break;

                        case 2:
                            CGameFSM.Instance.PlayIngameEventSounds(SoundType.Commentary_wide_2);
                            break;

                        case 3:
                            CGameFSM.Instance.PlayIngameEventSounds(SoundType.Commentary_wide_3);
                            break;
                    }
                }
                break;

            case CGameSoundManager.CommentaryType.win:
                {
                    // Range(1, 3) yields 1 or 2.
                    int rand = UnityEngine.Random.Range(1, 3);
                    // A win plays Commentary_win1 or Commentary_win2, about half the time each.
                    switch (rand)
                    {
                        case 1:
                            CGameFSM.Instance.PlayIngameEventSounds(SoundType.Commentary_win1);
                            break;

                        case 2:
                            CGameFSM.Instance.PlayIngameEventSounds(SoundType.Commentary_win2);
                            break;

                        case 3:
                            CGameFSM.Instance.PlayIngameEventSounds(SoundType.Commentary_win3);
                            break;
                    }
                }
                break;
        }
    }
	
	/// <summary>
	/// Running totals for one team's results across matches.
	/// </summary>
	private struct TeamDetails
	{
		/// <summary>
		/// Being a struct, a TeamDetails read out of a collection or passed to a method is a copy,
		/// so changing its totals changes only that copy until it is stored back. In
		/// default(TeamDetails) m_TeamName is null and every count is 0.
		/// </summary>
		public string m_TeamName;
		/// <summary>
		/// Nothing in the struct ties m_TotalMatches to the won, lost and draw counts or to
		/// m_TotalPoints, so code updating one total must update the others itself.
		/// </summary>
		public int m_TotalMatches;
		public int m_TotalWon;
		public int m_TotalLost;
		public int m_TotalPoints;
		public int m_TotalDraw;
	}
	
	/// <summary>
	/// Values are Unity layer indices. They must match the layer numbers set in the project's tag
	/// and layer settings, or raycasts and collision filters will hit the wrong objects.
	/// </summary>
	public enum eLayers
	{
		/// <summary>
		/// Unity keeps layers 0 to 7 for built-in layers, so user layers start at 8, as Ground does
		/// here. A layer mask takes one bit per layer: Ground is 1 &lt;&lt; 8 = 256 and Ball 1
		/// &lt;&lt; 9 = 512, so a mask hitting both is 768.
		/// </summary>
		Ground = 8,
		Ball = 9,
		layer_2D = 10,//2D UI
		Bat = 11,
		/// <summary>
		/// Character, Player, Batsman and Bowler are separate layers, so a mask naming one of them
		/// leaves out the others.
		/// </summary>
		Character =12,
		/// <summary>
		/// FielderHand has its own layer, 13, which is mask 1 &lt;&lt; 13 = 8192, separate from the
		/// Character layer.
		/// </summary>
		FielderHand = 13,
		Player = 14,
		/// <summary>
		/// Stumps at 15 give mask 1 &lt;&lt; 15 = 32768.
		/// </summary>
		Stumps = 15,
		Batsman = 16,
		/// <summary>
		/// The trailing comma after Bowler is allowed in C# enum lists and adds no member.
		/// </summary>
		Bowler = 17,
	}

	#endregion datamember's
}
#endregion
