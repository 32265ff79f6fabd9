/*
 * Typed lookup and bulk insert over string-keyed object dictionaries, such as peak and MS/MS trace
 * records. Values are cast, not converted, so a boxed int read as double throws
 * InvalidCastException.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace MsmsImportExport {
	internal static class DictionaryExtensions {
		public static T Get<T>(this IDictionary<string, object> hit, string name) {
			object anonymousTypeValue;
			if (!hit.TryGetValue(name, out anonymousTypeValue)) {
				throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, "Element: {0} not found", name));
			}
			return (T) anonymousTypeValue;
		}

		/// <summary>
		/// A missing key yields defaultValue, but a key that is present with a value of the wrong
		/// type still throws on the cast.
		/// </summary>
		public static T Get<T>(this IDictionary<string, object> hit, string name, T defaultValue) {
			object anonymousTypeValue;
			if (!hit.TryGetValue(name, out anonymousTypeValue)) {
				return defaultValue;
			}
			return (T) anonymousTypeValue;
		}

		internal static void AddRange(this IDictionary<string, object> hit, IEnumerable<KeyValuePair<string, object>> items) {
			foreach (var item in items) {
				hit.Add(item);
			}
		}
	}
}
