/*
 * Builds prefixed type keys for field names and reads a field's stored type string from a
 * game-data dictionary.
 */
using UnityEngine;
using System.Collections.Generic;

namespace GameDataEditor
{
	public static class GDEDictKeyExtensions
	{
		public static string GDETypeKey(this string fieldName)
		{
			// For example, the field "hp" gives the key "_gdeType_hp".
			return string.Format("{0}{1}", "_gdeType_", fieldName);
		}

		public static string GDEGetType(this Dictionary<string, object> gdeData, string field)
		{
			var key = field.GDETypeKey();
			string type = string.Empty;
			gdeData.TryGetString(key, out type);
			return type;
		}
	}
}
