// Stand-in for Unity IAP's small JSON reader (UnityEngine.Purchasing.MiniJson): JsonDecode turns a JSON object into a
// Dictionary<string, object> (text values as strings), and answers null for text that is not a JSON object. Parsing is
// handed to Newtonsoft.Json.
using System.Collections.Generic;
using Newtonsoft.Json;

namespace UnityEngine.Purchasing
{
	public static class MiniJson
	{
		public static object JsonDecode(string json)
		{
			try
			{
				return json == null ? null : JsonConvert.DeserializeObject<Dictionary<string, object>>(json);
			}
			catch (JsonException)
			{
				return null;
			}
		}
	}
}
