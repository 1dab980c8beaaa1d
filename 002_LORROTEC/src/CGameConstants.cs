/*
 * Holds shared enums and string tables for the card game. PlayerType, CardType and CurrenySprite
 * are converted to and from stored ints elsewhere, so their member order and values must match
 * that data.
 */
using UnityEngine;

public class CGameConstants 
{
	public const float fElapsedTimer = 300.0f;
	
	/// <summary>
	/// Compared as ints against a player's stored type: batting 0, bowling 1, all-rounder 2,
	/// wicketkeeper 3.
	/// </summary>
	public enum PlayerType
	{
		PLAYER_TYPE_BATTING,
		
		PLAYER_TYPE_BOWLING,
		
		PLAYER_TYPE_ALL_ROUNDER,
		
		PLAYER_TYPE_WICKETKEEPER
	};
	
	public enum RandomMode 
	{
		RANDOM_MODE_POWER,
		RANDOM_MODE_ABILITY,
		RANDOM_MODE_ACCURACY,
		RANDOM_MODE_FITNESS,
		
		RANDOM_MODE_POWER_ABILITY,
		RANDOM_MODE_POWER_ACCURACY,
		RANDOM_MODE_POWER_FITNESS,
		
		RANDOM_MODE_ABILITY_ACCURACY,
		RANDOM_MODE_ABILITY_FITNESS,
		
		RANDOM_MODE_ACCURACY_FITNESS,
		
		RANDOM_MODE_POWER_ABILITY_ACCURACY,
		RANDOM_MODE_POWER_ABILITY_FITNESS,
		RANDOM_MODE_POWER_ACCURACY_FITNESS,
		RANDOM_MODE_ABILITY_ACCURACY_FITNESS		
	};
	
	public enum InGameStates 
	{
		INGAME_STATE_NONE,     
		
		INGAME_STATE_NOT_CONNECTED,
		
		INGAME_STATE_CONNECTED,

		INGAME_STATE_DISTRIBUTE_CARDS,
		
		INGAME_STATE_TOSS,

		INGAME_STATE_START_GAME,

		INGAME_STATE_RANDOM_MODE_SELECTING,

		INGAME_STATE_RANDOM_MODE_SELECTED,		
		
		INGAME_STATE_CARD_SELECTED,
		
		INGAME_STATE_STANCE_SELECTED,
		
		INGAME_STATE_CARD_SUBMITTED,

		INGAME_STATE_CARD_BATTLING,
		
		INGAME_STATE_CARD_BATTLE_RESULT,
		
		INGAME_STATE_CARD_BATTLE_SHOW_WINNING_CARD,

		INGAME_STATE_RESET_FOR_NEXT_TURN,  
		
		INGAME_STATE_INNINGS_OVER,
		
		INGAME_STATE_END_RESULT
	};
	
	
	/// <summary>
	/// Cast from a player's tier, from 0 for bronze to 4 for legendary; the same number picks the
	/// card background.
	/// </summary>
	public enum CardType
	{
		CARD_TYPE_BRONZE,
		
		CARD_TYPE_SILVER,
		
		CARD_TYPE_GOLD,
		
		CARD_TYPE_PLATINUM,
		
		CARD_TYPE_LEGENDARY
	}
	
	/// <summary>
	/// The member names double as sprite names, and numbering starts at 1 to match the stored buy
	/// currency type.
	/// </summary>
	public enum CurrenySprite
	{
		Coins = 1,
		Goldbar = 2
	}
	
	/// <summary>
	/// Entry i labels RandomMode value i, fourteen in all; the fitness modes are labelled
	/// DEXTERITY.
	/// </summary>
	public static string[] RANDOM_MODE_STRING = new string [] {"POWER", "ABILITY", "ACCURACY", "DEXTERITY",
		"POWER AND ABILITY", "POWER AND ACCURACY", "POWER AND DEXTERITY", "ABILITY AND ACCURACY", "ABILITY AND DEXTERITY",
		"ACCURACY AND DEXTERITY", "POWER, ABILITY\n AND ACCURACY",  "POWER, ABILITY\n AND DEXTERITY", 
		"POWER, ACCURACY\n AND DEXTERITY", "ABILITY, ACCURACY\n AND DEXTERITY"};
	
	public static string[] STANCE_STRING = new string [] {"Defensive", "Balanced", "Aggressive"};
	
	public static byte[,] ATTRIBUTE_MAP = new byte[,] { {0,4,5,6,10,11,12},
			{1,4,7,8,10,11,13},
			{2,5,7,9,10,12,13},
			{3,6,8,9,11,12,13} };
	
	public enum CardAttributes
	{
		ATTR_POWER,
		ATTR_ABILITY,
		ATTR_ACCURACY,
		ATTR_DEXTERITY
	};
	
	public enum CardBattleResult
	{
		RESULT_WIN,

		RESULT_DRAW,
		
		RESULT_LOSE
	};
}
