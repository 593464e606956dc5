using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace ObtaTor
{
    /// <summary>
    /// Ad type.
    /// </summary>
    public enum AdType
    {
        /// <summary>
        /// None is -1 so that 0 stays Interstitial; default(AdType) is therefore Interstitial, not
        /// None.
        /// </summary>
        None = -1,
        Interstitial = 0,
        Rewarded = 1
    }

    /// <summary>
    /// <c>AttributionData</c> class.
    /// Used to send data to Adjust (user attribution).
    /// </summary>
    [Serializable]
    public class AttributionData
    {
        public string Attribution;
        public string AttributionToken;
    }
    
    /// <summary>
    /// <c>AttributionRequestData</c> class.
    /// Used to posting data to Adjust via sk-connect - all types set to string as we need them that way.
    /// </summary>
    [Serializable]
    public class AttributionRequestData
    {
        /// <summary>
        /// All fields stay strings here, so callers convert any values before filling them.
        /// </summary>
        public string adid;
        public string network;
        public string adgroup;
        public string campaign;
        public string creative;
        public string clickLabel;
        public string trackerName;
        public string trackerToken;
    }

    /// <summary>
    /// <c>AttributionResponseData</c> class.
    /// Expected data returned from server when posting new user attribution.
    /// </summary>
    [Serializable]
    public class AttributionResponseData
    {
        /// <summary>
        /// Flags are ints; a field missing from the server reply reads as 0, and error reads as
        /// null.
        /// </summary>
        public string error;
        public int reloadConfig;
        public int success;
        public int retry;
    }
    
    /// <summary>
    /// <c>ATTrackingAuthorizationStatus</c> enum.
    /// Tracking authorization status of the user.
    /// </summary>
    public enum ATTrackingAuthorizationStatus
    {
        /// <summary>
        /// Values are explicit and None is 0, so an unset status reads as None rather than
        /// NotDetermined.
        /// </summary>
        None = 0,
        NotDetermined = 1, // [iOS] The user hasn't been asked yet
        SystemDenied = 2,
        Restricted = 3, // [iOS] The user is restricted from authortizing (e.g. parental control)
        Denied = 4,
        Authorized = 5 // [iOS] We're cleared for tracking
    }

    /// <summary>
    /// <c>ConfigMigrationResponseData</c> class.
    /// Expected data returned from server on config migration.
    /// </summary>
    [Serializable]
    public class ConfigMigrationResponseData
    {
        public int reloadConfig;
        public int success;
    }
    
    /// <summary>
    /// <c>ConversionConfig</c> class.
    /// Conversion value settings.
    /// </summary>
    [Serializable]
    public class ConversionConfig
    {
        public int enabled;
        public int timer;
    }
    
    /// <summary>
    /// <c>ConversionData</c> class.
    /// Conversion value settings with their values.
    /// </summary>
    [Serializable]
    public class ConversionData
    {
        /// <summary>
        /// Same shape as ConversionResponseData, but with a List where that type holds an array;
        /// moving between the two means copying the entries.
        /// </summary>
        public ConversionConfig config;
        public List<ConversionSKADValues> skadValues;
    }
    
    /// <summary>
    /// <c>ConversionResponseData</c> class.
    /// Expected conversion data returned from server.
    /// </summary>
    [Serializable]
    public class ConversionResponseData
    {
        public ConversionConfig config;
        public ConversionSKADValues[] skadValues;
    }
    
    /// <summary>
    /// <c>ConversionSKADValues</c> class.
    /// A single conversion value entry.
    /// </summary>
    [Serializable]
    public class ConversionSKADValues
    {
        /// <summary>
        /// String is the System alias of string; the id is text, not a number.
        /// </summary>
        public String id;
        public int value;
        public int kind;
    }

    /// <summary>
    /// <c>DeviceInfo</c> class.
    /// Used to get device info as an object. See <see cref="RuntimeAPI.GetDeviceInfo"/>
    /// </summary>
    [Serializable]
    public class DeviceInfo
    {
        public float BatteryLevel;
        public string BatteryStatus;
        public string DeviceModel; // The model of the phone. Return "iPhone" on iOS.
        public string DeviceName;
        public string DeviceType;
        public int GraphicsMemorySize;
        public int ProcessorCount;
        public int ProcessorFrequency;
        public string ProcessorType;
        public string OperatingSystem; // On iOS: "OperatingSystemFamily (Major.Minor.Build)" e.g. "iPhone OS 12.2"
        public int SystemMemorySize;
        public int ScreenWidth;
        public int ScreenHeight;
        public int ScreenDpi;
    }

    /// <summary>
    /// <c>ImpressionObject</c> class.
    /// Impression object supplied with impression events. See OnImpresionEvent in <see cref="RuntimeAPI"/>.
    /// </summary>
    [Serializable]
    public class ImpressionObject
    {
        public string Type;
        public int Timestamp;
        public float CPM;
    }

    /// <summary>
    /// impressions.json file with revenue informations.
    /// </summary>
    [Serializable]
    public class ImpressionData
    {
        public int FirstStartTimestamp;
        public List<ImpressionObject> Data;
        public List<string> AnalyzedEvents;
    }

    /// <summary>
    /// <c>MoPubImpressionObject</c> class.
    /// Impression object supplied from MoPub. See RegisterMoPubAdEvents in <see cref="RuntimeAPI"/>.
    /// </summary>
    [Serializable]
    public class MoPubImpressionObject
    {
        public float cpm;
        public string appId;
        public string placeId;
    }

    /// <summary>
    /// inapps.json file with revenue informations.
    /// </summary>
    [Serializable]
    public class InAppData
    {
        public List<InAppItem> Data;
    }

    /// <summary>
    /// <c>InAppRerequestData</c> class.
    /// Used to send in-app purchase to NordeFen server for validation.
    /// </summary>
    [Serializable]
    public class InAppRerequestData
    {
        public string product_id;
        public string currency;
        public float price;
        public string transaction_id;
        public string json;
        public string signature;
    }

    /// <summary>
    /// <c>InAppResponseData</c> class.
    /// The expected data returned from server when posting in-app purchase.
    /// </summary>
    [Serializable]
    public class InAppResponseData
    {
        /// <summary>
        /// These flags are bool, while the attribution and migration replies use int for success.
        /// </summary>
        public bool success;
        public bool seen_before;
        public string message;
        public string adjust_iap_token;
    }

    /// <summary>
    /// The data binary for remote messages data. These messages are promo messages, full screen interstitials etc.
    /// </summary>
    public class LocalizedMessage
    {
        public List<string> messages;
        public bool defaultValue;
    }
    
    /// <summary>
    /// <c>RemoteConfigAdsPlace</c> class.
    /// On restoring RemoteConfig - legacy code.
    /// </summary>
    [Serializable]
    public class RemoteConfigAdsPlace
    {
        public string place;
        public string group;
        public string status; // enabled, disabled, rated based on rate group
        public string type; // interstitial / rewarded
    }
}
