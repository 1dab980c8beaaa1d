using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using UnityEngine;

/// <summary>
/// Objects saved whole to files of their own under Application.persistentDataPath/SerializedSave/, one
/// file per name (the masters keep their last server copy here by resource name, e.g. "VersionData").
/// An object is saved as the runtime serializer of [System.Serializable] classes saves it: all its
/// instance fields, private and inherited ones included, but for [NonSerialized] ones; no constructor
/// runs on load. The file holds that as JSON text.
/// </summary>
public static class SerializedSave
{
	#region Members
	private const string FOLDER_NAME = "SerializedSave";

	private static readonly JsonSerializerSettings m_Settings = new JsonSerializerSettings
	{
		ContractResolver = new CFieldContractResolver(),
		// Fields typed by a base class (a list of events, a master) keep their runtime type.
		TypeNameHandling = TypeNameHandling.Auto,
		// An object met twice is saved once and comes back shared, as a graph.
		PreserveReferencesHandling = PreserveReferencesHandling.Objects,
		Converters = { new CJSONConverter() },
		// Text that looks like a date stays text in a string field; date fields still read their dates.
		DateParseHandling = DateParseHandling.None,
		Formatting = Formatting.Indented,
	};
	#endregion

	#region Public Methods
	/// <summary>True when an object was saved under a_strName.</summary>
	public static bool FileExist(string a_strName)
	{
		return File.Exists(GetFilePath(a_strName));
	}

	/// <summary>Saves a_Data under a_strName, replacing what was saved there.</summary>
	public static void Save<T>(string a_strName, T a_Data)
	{
		string aText = JsonConvert.SerializeObject(a_Data, typeof(T), m_Settings);
		Directory.CreateDirectory(GetFolderPath());
		File.WriteAllText(GetFilePath(a_strName), aText);
		DebugUtils.Log("SerializedSave: saved " + a_strName, (int)DebugLev.TRACE, DebugCategory.ALL);
	}

	/// <summary>
	/// Loads the object saved under a_strName into a_Data and returns true. When there is none or the
	/// file cannot be read, a_Data is left as it was and false is returned; a_bReportError tells
	/// whether that is an error (true) or a warning the caller copes with (false).
	/// </summary>
	public static bool Load<T>(string a_strName, ref T a_Data, bool a_bReportError)
	{
		string aPath = GetFilePath(a_strName);
		string aProblem;
		if (File.Exists(aPath))
		{
			try
			{
				a_Data = (T)JsonConvert.DeserializeObject(File.ReadAllText(aPath), typeof(T), m_Settings);
				DebugUtils.Log("SerializedSave: loaded " + a_strName, (int)DebugLev.TRACE, DebugCategory.ALL);
				return true;
			}
			catch (Exception e)
			{
				aProblem = "cannot read " + a_strName + ": " + e.Message;
			}
		}
		else
		{
			aProblem = "nothing saved under " + a_strName;
		}

		if (a_bReportError)
		{
			DebugUtils.Error("SerializedSave: " + aProblem);
		}
		else
		{
			DebugUtils.Warning("SerializedSave: " + aProblem);
		}
		return false;
	}

	/// <summary>Deletes every object saved here.</summary>
	public static void DeleteAllFile()
	{
		string aFolder = GetFolderPath();
		if (Directory.Exists(aFolder))
		{
			foreach (string aFile in Directory.GetFiles(aFolder))
			{
				File.Delete(aFile);
			}
		}
		DebugUtils.Log("SerializedSave: all saved files deleted", (int)DebugLev.INFO, DebugCategory.ALL);
	}
	#endregion

	#region Private Methods
	private static string GetFolderPath()
	{
		return Path.Combine(Application.persistentDataPath, FOLDER_NAME);
	}

	private static string GetFilePath(string a_strName)
	{
		return Path.Combine(GetFolderPath(), a_strName);
	}
	#endregion

	#region Serializer parts
	/// <summary>
	/// Saves the instance fields of a class (public, private and inherited; not [NonSerialized] ones
	/// nor delegates) instead of its public properties, and creates a loaded object without running a
	/// constructor. A field hidden by one of the same name in a subclass is saved as
	/// "DeclaringType.field".
	/// </summary>
	private class CFieldContractResolver : DefaultContractResolver
	{
		protected override List<MemberInfo> GetSerializableMembers(Type a_Type)
		{
			List<MemberInfo> aMembers = new List<MemberInfo>();
			for (Type aType = a_Type; aType != null && aType != typeof(object); aType = aType.BaseType)
			{
				foreach (FieldInfo aField in aType.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (aField.IsDefined(typeof(NonSerializedAttribute), false) || typeof(Delegate).IsAssignableFrom(aField.FieldType))
					{
						continue;
					}
					aMembers.Add(aField);
				}
			}
			return aMembers;
		}

		protected override IList<JsonProperty> CreateProperties(Type a_Type, MemberSerialization a_MemberSerialization)
		{
			JsonPropertyCollection aProperties = new JsonPropertyCollection(a_Type);
			// The subclass's own fields come first (GetSerializableMembers walks up), so they keep the plain name.
			foreach (MemberInfo aMember in GetSerializableMembers(a_Type))
			{
				JsonProperty aProperty = CreateProperty(aMember, MemberSerialization.Fields);
				if (aProperties.Contains(aProperty.PropertyName))
				{
					aProperty.PropertyName = aMember.DeclaringType.Name + "." + aProperty.PropertyName;
				}
				aProperty.Readable = true;
				aProperty.Writable = true;
				aProperty.Ignored = false;
				aProperties.AddProperty(aProperty);
			}
			return aProperties;
		}

		protected override JsonObjectContract CreateObjectContract(Type a_Type)
		{
			JsonObjectContract aContract = base.CreateObjectContract(a_Type);
			if (!a_Type.IsAbstract && !a_Type.IsInterface && !a_Type.IsValueType)
			{
				aContract.DefaultCreator = () => RuntimeHelpers.GetUninitializedObject(a_Type);
				aContract.DefaultCreatorNonPublic = false;
			}
			return aContract;
		}
	}

	/// <summary>Saves a JSON value (the game's JSON class) as its text.</summary>
	private class CJSONConverter : JsonConverter
	{
		public override bool CanConvert(Type a_Type)
		{
			return a_Type == typeof(JSON);
		}

		public override void WriteJson(JsonWriter a_Writer, object a_Value, JsonSerializer a_Serializer)
		{
			a_Writer.WriteValue(a_Value.ToString());
		}

		public override object ReadJson(JsonReader a_Reader, Type a_Type, object a_Existing, JsonSerializer a_Serializer)
		{
			return a_Reader.TokenType == JsonToken.Null ? null : new JSON((string)a_Reader.Value);
		}
	}
	#endregion
}
