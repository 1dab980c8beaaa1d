/*
 * Loads and saves the store's tab layout, meaning a list of tabs that each hold purchasable item
 * entries. ReadFromFile loads a JSON text asset through Resources and hands it to
 * ReadFromJSONText, which rebuilds m_TabList; WriteToJson does the reverse, building the JSON by
 * string concatenation and writing it to the asset folder on disk. Every value is written as a
 * quoted string and read back with TryParse, so numbers and bools round-trip as text. A tab with
 * no items is written with an empty-string m_Contents, which the reader recognises and skips.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using UnityEngine;

// UTILITY CLASS TO GET TAB DATA FROM INSPECTOR
public class CStoreUIValues
{
    /// <summary>
    /// Replaced as a whole by a successful read, while Init appends to whatever is already here.
    /// </summary>
    public List<CTabValues> m_TabList = new List<CTabValues>();

    /// <summary>
    /// Appends six blank tabs; calling it twice leaves twelve.
    /// </summary>
    public void Init()
    {
        for (int i = 0; i < 6; i++)
        {
            m_TabList.Add(new CTabValues());
        }
    }

    public List<CTabValues> ReadFromFile(string FilePath = "")
    {
        // Resources.Load takes a path relative to a Resources folder without the file extension,
        // which is why this names the same file WriteToJson saves as StoreTabData.json.
        string filename = "JSONResources/StoreTabData";

        string content = string.Empty;
        TextAsset myAsset = Resources.Load(filename) as TextAsset;                 // STORETABDATA JSON
        if (myAsset != null && myAsset.text != null)
        {
            content = myAsset.text;
            DebugUtils.Log(filename + "  StoreTabDataJson Content -> " + content);
        }
        else
        {
            // When the asset is missing, content stays empty and is still passed to the parser
            // below.
            DebugUtils.Log("StoreTabDataJson Missing");
        }

        m_TabList = ReadFromJSONText(new JSON(content));
        return m_TabList;
    }

    // read data from json string
    public List<CTabValues> ReadFromJSONText(JSON StoreJson)
    {
        // Only FormatException is caught; any other exception propagates to the caller.
        try
        {
            JSON jSONOject = StoreJson["StoreTabs"];


            List<CTabValues> aTabList = new List<CTabValues>();

            for (int i = 0; i < jSONOject.Count; i++)
            {
                CTabValues aTab = new CTabValues();

                // On a failed parse TryParse sets the field to 0 (false for bool fields) instead
                // of throwing, so a bad entry yields a default value rather than aborting the
                // read.
                int.TryParse((string)jSONOject[i]["m_TabOrderNo"], out aTab.m_TabOrderNo);
                aTab.m_Name = (string)jSONOject[i]["m_Name"];
                aTab.m_Type = CUtilities.ConvertStringToEnum<CTabValues.TabType>((string)jSONOject[i]["m_Type"]);

                List<CTabContentValue> aTabContentList = new List<CTabContentValue>();

				// Matches the empty-string value WriteToJson emits for a tab with no items, so
				// such a tab ends up with an empty item list.
				if(jSONOject[i]["m_Contents"].ToString() != "\"\"")
				{
					DebugUtils.Log("Content String " + jSONOject[i]["m_Contents"].ToString());
					JSON ContentUiJSON = jSONOject[i]["m_Contents"];

					DebugUtils.Log("ContentUiJSON " + ContentUiJSON.Count);
					
					for (int j = 0; j < ContentUiJSON.Count; j++)      // TABCONTENTS
					{
						CTabContentValue aTabContent = new CTabContentValue();
						DebugUtils.Log("ContentUiJSON j==> " + j);
						
						int.TryParse((string)ContentUiJSON[j]["m_ItemOrderNo"], out aTabContent.m_ItemOrderNo);
						aTabContent.m_Name = (string)ContentUiJSON[j]["m_Name"];
						aTabContent.m_Discription = (string)ContentUiJSON[j]["m_Discription"];
						int.TryParse((string)ContentUiJSON[j]["m_QuantityYouGet"], out aTabContent.m_QuantityYouGet);
						// Parsed with the invariant culture, matching the ToString used when
						// writing, whatever the device's culture.
						float.TryParse((string)ContentUiJSON[j]["m_Price"], NumberStyles.Float, CultureInfo.InvariantCulture, out aTabContent.m_Price);
						
						aTabContent.m_Currency = CUtilities.ConvertStringToEnum<CTabContentValue.BuyCurrency>((string)ContentUiJSON[j]["m_Currency"]);
						
						aTabContent.m_InAppIdAndroid = (string)ContentUiJSON[j]["m_InAppIdAndroid"];
						aTabContent.m_InAppIdIos = (string)ContentUiJSON[j]["m_InAppIdIos"];
						int.TryParse((string)ContentUiJSON[j]["m_UnlocksAtLevel"], out aTabContent.m_UnlocksAtLevel);
						bool.TryParse((string)ContentUiJSON[j]["m_IsOfferAvailable"], out aTabContent.m_IsOfferAvailable);
						aTabContent.m_OfferSticker1Text = (string)ContentUiJSON[j]["m_OfferSticker1Text"];
						aTabContent.m_OfferSticker2Text = (string)ContentUiJSON[j]["m_OfferSticker2Text"];
						
						float.TryParse((string)ContentUiJSON[j]["m_OfferPrice"], NumberStyles.Float, CultureInfo.InvariantCulture, out aTabContent.m_OfferPrice);
						int.TryParse((string)ContentUiJSON[j]["m_OfferQuantity"], out aTabContent.m_OfferQuantity);
						
						// Kept as raw text; nothing in this class parses it as a time.
						aTabContent.m_OfferEndTime = (string)ContentUiJSON[j]["m_OfferEndTime"];
						
						int.TryParse((string)ContentUiJSON[j]["m_AvailableItems"], out aTabContent.m_AvailableItems);
						
						aTabContentList.Add(aTabContent);
					}
				}

                // A tab always gets a list here, never null, so WriteToJson can read its Count.
                aTab.m_Contents = aTabContentList;
                DebugUtils.Log("m_LastTabContentList ==> " + aTabContentList.Count + "  aTab.m_Contents ==>  " + aTab.m_Contents.Count);

                aTabList.Add(aTab);

            }

            // Committed only after every tab parsed, so a FormatException partway through leaves
            // the previous m_TabList in place and that is what is returned.
            m_TabList = aTabList;
        }
        catch (FormatException e)
        {
            DebugUtils.Log("CStoreUIValues ReadFromJSONText: " + e.Message + "\n" + e.StackTrace);
        }
        return m_TabList;
    }

    public void WriteToJson()
    {
        string storeJSONString = string.Empty;
        string filename = Application.dataPath + "/Resources/JSONResources/StoreTabData.json";

        // The header carries an id built from StorageManager.NewVersion and a fixed "ver" of 2,
        // followed by the StoreTabs array.
        storeJSONString += "{\"fid\": \"storeTabData-" + StorageManager.NewVersion + "\",\"ver\": \"2\",";
        storeJSONString += "\"StoreTabs\":[";
        // A null or empty tab list still yields valid JSON with an empty StoreTabs array.
        if (m_TabList != null && m_TabList.Count > 0)
        {
            int j = 0;
            foreach (CTabValues aTab in m_TabList)
            {
                storeJSONString += "{";
                Dictionary<string, string> TabDictionary = new Dictionary<string, string>();
                TabDictionary.Add("m_TabOrderNo", aTab.m_TabOrderNo.ToString());
                // Every string field is read through ToString, so a null name, description, id,
                // sticker or end time throws here.
                TabDictionary.Add("m_Name", aTab.m_Name.ToString());
                TabDictionary.Add("m_Type", aTab.m_Type.ToString());

                string tabContentListString = string.Empty;
                Dictionary<string, string> TabContentsDictionary = new Dictionary<string, string>();
                int k = 0;

                // The array bracket opens only when the tab has items; with none,
                // tabContentListString stays empty and drives the empty-string branch further
                // down.
                if (aTab.m_Contents.Count > 0)
                {
                    tabContentListString = "[";
                }

                foreach (CTabContentValue aTabContent in aTab.m_Contents)
                {
                    // One dictionary is reused for every item, so it is cleared before the item's
                    // sixteen keys are added.
                    TabContentsDictionary.Clear();
                    TabContentsDictionary.Add("m_ItemOrderNo", aTabContent.m_ItemOrderNo.ToString());
                    TabContentsDictionary.Add("m_Name", aTabContent.m_Name.ToString());
                    TabContentsDictionary.Add("m_Discription", aTabContent.m_Discription.ToString());
                    TabContentsDictionary.Add("m_QuantityYouGet", aTabContent.m_QuantityYouGet.ToString());
                    // Invariant culture keeps the decimal point, e.g. 1.5 is written as "1.5" on
                    // every device, matching the reader.
                    TabContentsDictionary.Add("m_Price", aTabContent.m_Price.ToString(CultureInfo.InvariantCulture));
                    TabContentsDictionary.Add("m_Currency", aTabContent.m_Currency.ToString());

                    TabContentsDictionary.Add("m_InAppIdAndroid", aTabContent.m_InAppIdAndroid.ToString());
                    TabContentsDictionary.Add("m_InAppIdIos", aTabContent.m_InAppIdIos.ToString());

                    TabContentsDictionary.Add("m_UnlocksAtLevel", aTabContent.m_UnlocksAtLevel.ToString());
                    // Written as "True" or "False"; bool.TryParse on the read side accepts either
                    // case.
                    TabContentsDictionary.Add("m_IsOfferAvailable", aTabContent.m_IsOfferAvailable.ToString());
                    TabContentsDictionary.Add("m_OfferSticker1Text", aTabContent.m_OfferSticker1Text.ToString());
                    TabContentsDictionary.Add("m_OfferSticker2Text", aTabContent.m_OfferSticker2Text.ToString());
                    TabContentsDictionary.Add("m_OfferPrice", aTabContent.m_OfferPrice.ToString(CultureInfo.InvariantCulture));
                    TabContentsDictionary.Add("m_OfferQuantity", aTabContent.m_OfferQuantity.ToString());
                    TabContentsDictionary.Add("m_OfferEndTime", aTabContent.m_OfferEndTime.ToString());
                    TabContentsDictionary.Add("m_AvailableItems", aTabContent.m_AvailableItems.ToString());

                    tabContentListString += "{";
                    int h = 0;
                    foreach (KeyValuePair<string, string> pair in TabContentsDictionary)
                    {
                        // A quote or backslash in a name, description or sticker text is escaped.
                        tabContentListString += "\"" + pair.Key + "\":\"" + pair.Value.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";

                        // Comma after every pair but the last: sixteen keys give fifteen commas.
                        if (h < TabContentsDictionary.Count - 1)
                        {
                            tabContentListString += ",";
                        }

                        h++;
                    }
                    tabContentListString += "}";

                    // Items are separated by commas and the array is closed after the last one, so
                    // two items give [{...},{...}].
                    if (k < aTab.m_Contents.Count - 1)
                    {
                        tabContentListString += ",";
                    }
                    else
                    {
                        tabContentListString += "]";
                    }
                    k++;

                }

                // Added last, so m_Contents is the final key of each tab object.
                TabDictionary.Add("m_Contents", tabContentListString);

                int i = 0;
                foreach (KeyValuePair<string, string> pair in TabDictionary)
                {
                    // Plain keys, and m_Contents when the tab has no items, are written as quoted
                    // strings; a non-empty m_Contents is inserted raw because it already is a JSON
                    // array.
                    if (pair.Key != "m_Contents" || (pair.Key == "m_Contents" && string.IsNullOrEmpty(tabContentListString)))
                    {
                        storeJSONString += "\"" + pair.Key + "\":\"" + pair.Value.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
                    }
                    else
                    {
                        storeJSONString += "\"" + pair.Key + "\":" + pair.Value;
                    }

                    if (i < TabDictionary.Count - 1)
                    {
                        storeJSONString += ",";
                    }

                    i++;
                }
                storeJSONString += "}";

                // Tabs are separated by commas with none after the last.
                if (j < m_TabList.Count - 1)
                {
                    storeJSONString += ",";
                }

                j++;
            }

        }
        // Closes the StoreTabs array and the root object opened in the header.
        storeJSONString += "]}";

        DebugUtils.Log("STORE UI JSON ==> " + storeJSONString);
        if (File.Exists(filename))
        {
            File.ReadAllText(filename);
            File.WriteAllText(filename, storeJSONString);

        }
        else
        {
            // The stream is closed before WriteAllText reopens the file by path; File.Create opens
            // it without sharing, so writing while it is still open would fail.
            using (FileStream stream = File.Create(filename))
            {
                stream.Close();
                File.WriteAllText(filename, storeJSONString);
            }
        }
    }

}

// TAB VALUES
public class CTabValues
{
    /// <summary>
    /// Written by name through ToString, so renaming a member changes what WriteToJson emits for
    /// existing tabs.
    /// </summary>
    public enum TabType
    {
        Disabled,
        CardPack,
        Card,
        Inventory,
        Gold,
        HotDeals,
        Silver,
        RemoveAds
    }

    /// <summary>
    /// Editor-only state; neither WriteToJson nor ReadFromJSONText stores it.
    /// </summary>
    public bool Foldout;

    public int m_TabOrderNo;

    /// <summary>
    /// Default name given to a blank tab, e.g. one added by Init.
    /// </summary>
    public string m_Name = "Tab";

    public TabType m_Type;

    public List<CTabContentValue> m_Contents = new List<CTabContentValue>();

    /// <summary>
    /// Appends a blank item whose string fields start empty, so WriteToJson can serialise it
    /// without a null.
    /// </summary>
    public void AddTabContentValue()
    {
        m_Contents.Add(new CTabContentValue());
    }

}
// TAB CONTENT VALUE
public class CTabContentValue
{
    /// <summary>
    /// Also written by name, so the JSON holds "Gold", "Silver" or "InApp".
    /// </summary>
    public enum BuyCurrency
    {
        Gold,
        Silver,
        InApp
    }

    /// <summary>
    /// Neither flag is written or read by CStoreUIValues.
    /// </summary>
    public bool Foldout;
    public bool FlagForRemoval;

    public int m_ItemOrderNo;

    /// <summary>
    /// String fields default to empty because WriteToJson calls ToString on each one and a null
    /// would throw.
    /// </summary>
    public string m_Name = string.Empty;

    public string m_Discription = string.Empty;

    public int m_QuantityYouGet;

    public float m_Price;

    public BuyCurrency m_Currency;

    public string m_InAppIdAndroid = string.Empty;

    public string m_InAppIdIos = string.Empty;

    public int m_UnlocksAtLevel;

    public bool m_IsOfferAvailable;

    public string m_OfferSticker1Text = string.Empty;
    public string m_OfferSticker2Text = string.Empty;

    public float m_OfferPrice;
    public int m_OfferQuantity;
    /// <summary>
    /// Default end-time text, stored and written as a plain string and never parsed in this file.
    /// </summary>
    public string m_OfferEndTime = "00/00/00,00:00:00";
    public int m_AvailableItems;
}
