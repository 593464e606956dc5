// Stand-in for SayKit's remote-config parameters (SayKit.ConfigParams): each parameter reads its value with Value<T>().
// With no server, the values are the game's remote-config defaults: the JSON file remote_config.json beside the program
// (AppContext.BaseDirectory), whose keys are the fields of the game's NordeFenGameConfig. Numbers and 0/1 flags convert
// to int, float and bool; a list (int[], float[]) arrives as a comma-separated string. Each read is logged.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace SayKit
{
	public static class ConfigParams
	{
		public static readonly ConfigParam RateUsAfterLevel = new ConfigParam("rate_us_after_level");

		public static readonly ConfigParam CannonUnlockEnabled = new ConfigParam("cannon_unlock_enabled");
		public static readonly ConfigParam CannonUnlockProgressMin = new ConfigParam("cannon_unlock_progress_min");
		public static readonly ConfigParam CannonUnlockProgressMax = new ConfigParam("cannon_unlock_progress_max");
		public static readonly ConfigParam CannonUnlockProgressCriticalMass = new ConfigParam("cannon_unlock_progress_critical_mass");
		public static readonly ConfigParam CannonUnlockProgressForStars = new ConfigParam("cannon_unlock_multipler_for_stars");

		public static readonly ConfigParam StarsRewardEnabled = new ConfigParam("stars_enabled");
		public static readonly ConfigParam StarsRewardSetting = new ConfigParam("stars_requirements");
		public static readonly ConfigParam StarsGameWinFilledEnabled = new ConfigParam("stars_gamewin_filled");

		public static readonly ConfigParam CustomizeCoins1Prices = new ConfigParam("customize_coins1_prices");
		public static readonly ConfigParam CustomizeCoins2Prices = new ConfigParam("customize_coins2_prices");

		public static readonly ConfigParam EnabledVisualPresets = new ConfigParam("enabled_visual_presets");
		public static readonly ConfigParam EnabledChallengeVisualPresets = new ConfigParam("enabled_challenge_visual_presets");

		public static readonly ConfigParam TutorialLevels = new ConfigParam("tutorial_levels");
		public static readonly ConfigParam StartingLevels = new ConfigParam("starting_levels");
		public static readonly ConfigParam DisabledLevels = new ConfigParam("disabled_levels");
		public static readonly ConfigParam ChallengeLevels = new ConfigParam("challenge_levels");
		public static readonly ConfigParam ChallengeFromLevel = new ConfigParam("challenge_from_level");
		public static readonly ConfigParam ChallengeCooldown = new ConfigParam("challenge_cooldown");
		public static readonly ConfigParam ChallengeRematchEnabled = new ConfigParam("challenge_rematch_enabled");
		public static readonly ConfigParam SkipLoseReq = new ConfigParam("skip_lose_req");
		public static readonly ConfigParam SkipChallengeLoseReq = new ConfigParam("skip_challenge_lose_req");

		public static readonly ConfigParam LbEnabled = new ConfigParam("lb_enabled");
		public static readonly ConfigParam LbCurrencyMin = new ConfigParam("lb_currency_min");
		public static readonly ConfigParam LbCurrencyMax = new ConfigParam("lb_currency_max");
		public static readonly ConfigParam LbCurrencyRareMultiplier = new ConfigParam("lb_currency_rare_multiplier");
		public static readonly ConfigParam LbRareChanceBase = new ConfigParam("lb_rare_chance_base");
		public static readonly ConfigParam LbRareChanceBaseFirst = new ConfigParam("lb_rare_chance_base_first");
		public static readonly ConfigParam LbRareChanceIncrease = new ConfigParam("lb_rare_chance_increase");
		public static readonly ConfigParam LbRareReset = new ConfigParam("lb_rare_reset");
		public static readonly ConfigParam LbRareCurrencyChance = new ConfigParam("lb_rare_currency_chance");
		public static readonly ConfigParam LbDelayMin = new ConfigParam("lb_delay_min");
		public static readonly ConfigParam LbDelayMax = new ConfigParam("lb_delay_max");
		public static readonly ConfigParam LbDelayFirst = new ConfigParam("lb_delay_first");

		public static readonly ConfigParam NoAdsButtonMinLevel = new ConfigParam("no_ads_button_min_level");
		public static readonly ConfigParam NoAdsButtonChance = new ConfigParam("no_ads_button_chance");
		public static readonly ConfigParam NoAdsPopupEveryLevels = new ConfigParam("no_ads_popup_every_levels");
		public static readonly ConfigParam NoAdsPopupChance = new ConfigParam("no_ads_popup_chance");

		public static readonly ConfigParam MadsEnabled = new ConfigParam("mads_enabled");
		public static readonly ConfigParam MadsPersistData = new ConfigParam("mads_persist_data");
		public static readonly ConfigParam MadsResetValue = new ConfigParam("mads_reset_value");
		public static readonly ConfigParam MadsThreshold = new ConfigParam("mads_threshold");
		public static readonly ConfigParam MadsRestart = new ConfigParam("mads_restart");
		public static readonly ConfigParam MadsWin = new ConfigParam("mads_win");
		public static readonly ConfigParam MadsLose = new ConfigParam("mads_lose");
		public static readonly ConfigParam MadsRewardedResetTo = new ConfigParam("mads_rewarded_reset_to");
		public static readonly ConfigParam MadsRewardedResetEnabled = new ConfigParam("mads_rewarded_reset_enabled");
	}

	public class ConfigParam
	{
		private readonly string key;

		internal ConfigParam(string key)
		{
			this.key = key;
		}

		public T Value<T>()
		{
			JToken token = RemoteConfigDefaults.Get(this.key);
			if (token == null)
			{
				Debug.LogWarning("SayKit ConfigParams (stand-in): no value for " + this.key + ", using " + default(T));
				return default(T);
			}
			try
			{
				T value = (T)Convert(token, typeof(T));
				Debug.Log("SayKit ConfigParams (stand-in): " + this.key + " = " + Describe(value));
				return value;
			}
			catch (Exception e)
			{
				Debug.LogError("SayKit ConfigParams (stand-in): " + this.key + " = " + token.ToString(Formatting.None) + " is not a " + typeof(T).Name + " (" + e.Message + ")");
				return default(T);
			}
		}

		private static object Convert(JToken token, Type type)
		{
			if (type.IsArray)
			{
				Type element = type.GetElementType();
				List<object> items = new List<object>();
				foreach (string part in Text(token).Split(','))
				{
					string p = part.Trim();
					if (p.Length > 0)
					{
						items.Add(Convert(new JValue(p), element));
					}
				}
				Array array = Array.CreateInstance(element, items.Count);
				for (int i = 0; i < items.Count; i++)
				{
					array.SetValue(items[i], i);
				}
				return array;
			}
			double number = double.Parse(Text(token), NumberStyles.Float, CultureInfo.InvariantCulture);
			return type == typeof(bool) ? number != 0 : System.Convert.ChangeType(number, type, CultureInfo.InvariantCulture);
		}

		private static string Text(JToken token)
		{
			return token.Type == JTokenType.String ? token.Value<string>() : token.ToString(Formatting.None);
		}

		private static string Describe(object value)
		{
			Array array = value as Array;
			if (array == null)
			{
				return System.Convert.ToString(value, CultureInfo.InvariantCulture);
			}
			List<string> parts = new List<string>();
			foreach (object o in array)
			{
				parts.Add(System.Convert.ToString(o, CultureInfo.InvariantCulture));
			}
			return "[" + string.Join(", ", parts) + "]";
		}
	}

	/// <summary>The game's remote-config defaults file, read once.</summary>
	internal static class RemoteConfigDefaults
	{
		internal const string FileName = "remote_config.json";

		private static JObject values;

		internal static void Load()
		{
			if (values != null)
			{
				return;
			}
			string path = Path.Combine(AppContext.BaseDirectory, FileName);
			if (!File.Exists(path))
			{
				Debug.LogError("SayKit (stand-in): no remote-config defaults at " + path);
				values = new JObject();
				return;
			}
			try
			{
				values = JObject.Parse(File.ReadAllText(path));
			}
			catch (JsonException e)
			{
				Debug.LogError("SayKit (stand-in): remote-config defaults " + path + " are not JSON: " + e.Message);
				values = new JObject();
			}
		}

		internal static JToken Get(string key)
		{
			Load();
			JToken token;
			return values.TryGetValue(key, out token) ? token : null;
		}
	}
}
