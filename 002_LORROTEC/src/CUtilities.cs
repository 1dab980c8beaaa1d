using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Small helpers shared by the game: files, enums, JSON text, random rolls and rotations.
/// </summary>
public static class CUtilities
{
	#region Files
	/// <summary>
	/// Writes a_strData to the file at a_strPath (created or overwritten), creating its folder if needed.
	/// </summary>
	public static void Save(string a_strPath, string a_strData)
	{
		string aDirectory = Path.GetDirectoryName(a_strPath);
		if (!string.IsNullOrEmpty(aDirectory) && !Directory.Exists(aDirectory))
		{
			Directory.CreateDirectory(aDirectory);
		}
		File.WriteAllText(a_strPath, a_strData);
		DebugUtils.Log("Saved " + a_strPath, (int)DebugLev.TRACE, DebugCategory.ALL);
	}
	#endregion

	#region Conversion
	/// <summary>
	/// The member of enum T named a_strValue (a page id from a GameObject's name, an FTUE status or a
	/// store tab type from saved text). Throws when no member has that name, as Enum.Parse does.
	/// </summary>
	public static T ConvertStringToEnum<T>(string a_strValue) where T : struct
	{
		return (T)Enum.Parse(typeof(T), a_strValue.Trim());
	}

	/// <summary>
	/// The JSON object text of a string dictionary: {"key":"value",...}, every value a JSON string.
	/// The readers take it back with the JSON class and cast each value to string.
	/// </summary>
	public static string DictionaryToJson(Dictionary<string, string> a_Dictionary)
	{
		JSON aJson = new JSON("{}");
		foreach (KeyValuePair<string, string> aEntry in a_Dictionary)
		{
			aJson.Add(aEntry.Key, aEntry.Value);
		}
		return aJson.ToString();
	}
	#endregion

	#region Probability
	/// <summary>
	/// Picks one key of a_lstWeights at random, each key as likely as its weight is of the total
	/// (the card rarity of one card of a pack). Keys of weight 0 or less are never picked.
	/// </summary>
	public static int ProbabilityGeneratorForCards(List<KeyValuePair<int, double>> a_lstWeights)
	{
		double aTotal = 0;
		foreach (KeyValuePair<int, double> aEntry in a_lstWeights)
		{
			if (aEntry.Value > 0)
			{
				aTotal += aEntry.Value;
			}
		}

		if (aTotal <= 0)
		{
			DebugUtils.Error("ProbabilityGeneratorForCards: no key has a weight above 0");
			return 0;
		}

		double aRoll = UnityEngine.Random.value * aTotal;
		int aLastKey = 0;
		foreach (KeyValuePair<int, double> aEntry in a_lstWeights)
		{
			if (aEntry.Value <= 0)
			{
				continue;
			}
			aLastKey = aEntry.Key;
			if (aRoll < aEntry.Value)
			{
				return aEntry.Key;
			}
			aRoll -= aEntry.Value;
		}
		// Reached only through rounding, when the roll equals the total.
		return aLastKey;
	}

	/// <summary>
	/// Rolls a number between a_iMin and a_iMax (returned in a_fRandomNo) and tells whether it lies
	/// within a_fProbability, i.e. at or below it: a probability given on the scale a_iMin..a_iMax
	/// (a fielder's catch probability on 30..150) succeeds that often.
	/// </summary>
	public static bool IsProbabilityOfNumberLiesInRange(float a_fProbability, int a_iMin, int a_iMax, out float a_fRandomNo)
	{
		a_fRandomNo = UnityEngine.Random.Range((float)a_iMin, (float)a_iMax);
		return a_fRandomNo <= a_fProbability;
	}
	#endregion

	#region Transform
	/// <summary>
	/// The rotation that turns a_Transform to face a_vecTarget while staying upright (the height
	/// difference is ignored); its current rotation when the target is straight above or below it.
	/// </summary>
	public static Quaternion GetRotationForLookAt(Vector3 a_vecTarget, Transform a_Transform)
	{
		Vector3 aDirection = a_vecTarget - a_Transform.position;
		aDirection.y = 0f;
		if (aDirection == Vector3.zero)
		{
			return a_Transform.rotation;
		}
		return Quaternion.LookRotation(aDirection);
	}
	#endregion
}
