/*
 * Gathers fixed values in one class and holds no methods. The values include world positions for
 * houses and silos, notification colours, string keys under which values are stored and looked up,
 * purchase product ids with price lists, numeric limits, and analytics event names. Most members
 * are const, and C# copies a const value into each caller at compile time, so changing one
 * requires rebuilding the code that reads it. The arrays, the price dictionary, the colours and
 * the UI event strings are static fields that are built once and shared by every reader.
 */
using System.Collections.Generic;
using UnityEngine;


namespace Velvomex.Renrevel.Utils
{
    /// <summary>
    /// Only const and static members are declared, so all access goes through the type name. Static
    /// field initialisers run together, in textual order, the first time a static field is used.
    /// Reading a const does not trigger that initialisation, because its value is already copied
    /// into the caller.
    /// </summary>
    public class Constants
    {
        #region Assets -> Background, Bg_Shadow/Shelter, Bg_Shadow/Silos, Map_Frame03, Map_Shadow 1_2

        #region ShearingCenter

        public const int kEncyptionStringKey = 910867680;
        
        /// <summary>
        /// Holds four entries, the same count as MAX_HOUSE_COUNT, so indices 0 to 3 stay in range
        /// as long as the two agree. Each step moves x by -25 and z by -5: index 0 is (310, 0, 0)
        /// and index 3 is (235, 0, -15). The field is public static but not readonly, so
        /// reassigning it or writing an element changes the positions for every reader.
        /// </summary>
        public static Vector3[] HousePositionWorld =
        {
            new Vector3(310f, 0f, 0f),
            new Vector3(285f, 0f, -5f),
            new Vector3(260f, 0f, -10f),
            new Vector3(235f, 0f, -15f)
        };

        /// <summary>
        /// Equals the third house position, index 2 of HousePositionWorld. Vector3 is a struct, so
        /// this is an independent copy, and editing either value leaves the other unchanged.
        /// </summary>
        public static Vector3 TrophyCabnetModel =
            new Vector3(260f, 0f, -10f);

        #endregion

        #region Silo

        /// <summary>
        /// Ten positions in two columns, x = -8 for even indices and x = 9 for odd ones. The rows
        /// sit at z = -25, -5, 15, 35 and 50, so row r uses indices 2r and 2r+1; for example,
        /// indices 4 and 5 share z = 15. The rows are 20 apart except for the final step of 15.
        /// Like the house array, it is mutable shared state.
        /// </summary>
        public static Vector3[] SilosPositionWorld =
        {
            new Vector3(-8f, 0, -25f),
            new Vector3(9f, 0, -25f),
            new Vector3(-8f, 0, -5f),
            new Vector3(9f, 0, -5f),
            new Vector3(-8f, 0, 15f),
            new Vector3(9f, 0, 15f),
            new Vector3(-8f, 0, 35f),
            new Vector3(9f, 0, 35f),
            new Vector3(-8f, 0, 50f),
            new Vector3(9f, 0, 50f)
        };

        #endregion

        #region Notification Colors

        /// <summary>
        /// Unity Color channels run from 0 to 1, and this three-argument constructor sets alpha to
        /// 1. Multiplying a channel by 255 gives its 8-bit value, so 0.30588236 is 78/255. Because
        /// the field is static readonly and Color is a struct, neither the field nor its channels
        /// can be changed through it.
        /// </summary>
        public static readonly Color HatcheryEmptyNotificationColor =
            new Color(0.30588236f, 0.29803923f, 0.23529412f);

        public static readonly Color HatcheryFilledNotificationColor =
            new Color(0.30588236f, 0.29803923f, 0.23529412f);

        /// <summary>
        /// In 8-bit terms the channels are 248, 206 and 75 out of 255.
        /// </summary>
        public static readonly Color WarningNotificationColor =
            new Color(0.972549f, 0.80784315f, 0.29411766f);

        /// <summary>
        /// Red is at full strength, and green and blue are equal at 109/255 (0.42745098), giving a
        /// pale red with alpha 1.
        /// </summary>
        public static readonly Color WarningRedNotificationColor =
            new Color(1f, 0.42745098f, 0.42745098f);

        public static readonly Color CommonResearchNotificationColor =
            new Color(0.4f, 0.7882353f, 0.59607846f);

        public static readonly Color EpicResearchNotificationColor =
            new Color(0.6392157f, 0.60784316f, 1f);

        public static readonly Color PrestigeNotificationColor =
            new Color(0.61960787f, 0.39215687f, 0.2784314f);

        public static readonly Color PackageNotificationColor =
            new Color(0.52156866f, 0.8156863f, 0.59607846f);

        public static readonly Color NewsNotificationColor =
            new Color(0.46666667f, 0.7137255f, 0.4862745f);

        public static readonly Color MissionNotificationColor =
            new Color(1f, 0.5529412f, 0.39607844f);

        public static readonly Color LevelUpNotificationColor =
            new Color(0.41568628f, 0.7137255f, 0.47058824f);

        public static readonly Color DailyBonusNotificationColor =
            new Color(0.5137255f, 0.85490197f, 0.54509807f);

        public static readonly Color BoostNotificationColor =
            new Color(0.90588236f, 0.69803923f, 0.4509804f);

        /// <summary>
        /// Shares its pattern with WarningRedNotificationColor: red at full strength, with green
        /// and blue equal at 81/255, so it is a deeper shade of the same hue.
        /// </summary>
        public static readonly Color AdsNotificationColor =
            new Color(1f, 0.31764707f, 0.31764707f);

        public static readonly Color NotificationIconColor =
            new Color(0.26666668f, 0.7882353f, 0.76862746f);

        #endregion

        #region PlayerPrefKeys

        #region App Configuration Keys

        /// <summary>
        /// Each string here is only a lookup name, and it matches its member name except for the
        /// first, whose value drops the Key suffix. Changing any of these strings makes values
        /// already stored under the old string unreachable through the new one.
        /// </summary>
        public const string sponsorEnabledKey = "SponsorEnabled";
        public const string TapDaqAppIdKey = "TapDaqAppIdKey";
        public const string TapDaqClientKey = "TapDaqClientKey";
        public const string AppRatingURLKey = "AppRatingURLKey";
        public const string ElastecURLKey = "ElastecURLKey";

        #endregion

        public const string ElastecURL = "http://sqs.us-east-1.amazonaws.com/000000000000/TinySheepClientErrors";
        public const string TapDaqAppId = "YOUR_TAPDAQ_APP_ID";
        public const string TapDaqClientId = "YOUR_TAPDAQ_CLIENT_ID";
        public const string AppRatingURL = "https://play.google.com/store/apps/details?id=com.velvomexstudios.tinydragons.google&hl=en";

        #region ShearingCenter

        #region Keys

        public const string HouseLastUtilizationKey = "HouseLastUtilizationKey";
        /// <summary>
        /// Composite format key: string.Format(ShearingCenter_Level, 2) produces
        /// "ShearingCenter_2_Level", which gives each index its own stored entry.
        /// </summary>
        public const string ShearingCenter_Level = "ShearingCenter_{0}_Level";
        /// <summary>
        /// Uses the same placeholder pattern; string.Format with 0 yields
        /// "ShearingCenter_0_Utilization".
        /// </summary>
        public const string ShearingCenterUtilization = "ShearingCenter_{0}_Utilization";

        #endregion

        /// <summary>
        /// Matches the four entries of HousePositionWorld. Raising this value alone would allow an
        /// index of 4 or more, which throws IndexOutOfRangeException when used on that array.
        /// </summary>
        public const int MAX_HOUSE_COUNT = 4;

        #endregion

        #region Permit Shop

        #region Keys

        public const string RestorePurchasesKey = "RestorePurchasesKey";
        public const string HouseCountKey = "HouseCountKey";
        public const string HouseLevelKey = "HouseLevelKey";
        public const string HouseUtilizationKey = "HouseUtilizationKey";

        #endregion

        /// <summary>
        /// A whole-number percentage mark. For example, 180 of 200 computed as 180 * 100 / 200
        /// gives 90 and meets this value, while WarningPercentage100 below is only met at full
        /// capacity.
        /// </summary>
        public const int WarningPercentage90 = 90;

        public const int WarningPercentage100 = 100;

        public const int totalSheepHouses = 90;

        /// <summary>
        /// Fifteen levels, the same count as the Level1 to Level15 pairs in serverKeyDefaultValue,
        /// so a level index from 1 to 15 names one of those pairs.
        /// </summary>
        public const int MaxWoolLevelCount = 15;

        public const int MaxWoolMissionsCount = 61;

        public const int MaxWoolResearchesTiersCount = 11;

        /// <summary>
        /// This string differs from SiloPermitPurchased and PermitPurchasedKey, so each of the
        /// three names its own stored entry, and writing one does not update the others.
        /// </summary>
        public const string SiloPermitState = "Silo_Permit_Purchased";

        #endregion

        #region Inbox

        #region Keys

        /// <summary>
        /// SiloCount uses an underscore form, while SiloCountKey repeats its member name. These are
        /// two distinct strings, so a value saved under one is not visible under the other.
        /// </summary>
        public const string SiloCount = "Silo_Count";
        public const string SiloCountKey = "SiloCountKey";

        #endregion

        #endregion

        /// <summary>
        /// Compared as an exact string by any lookup by name, so renaming the target without
        /// updating this value breaks the match.
        /// </summary>
        public const string UpgradeHouseCellViewPrefab = "UpgradeHouseCellView";

        #region Prestige

        #region Keys

        public const string ApplicationPauseTimeKey = "ApplicationPauseTime";
        public const string ApplicationPauseIntervalKey = "ApplicationPauseInterval";
        public const string MoneyMadeWhileAwayKey = "MoneyMadeWhileAwayKey";
        public const string SheepMadeWhileAwayKey = "SheepMadeWhileAwayKey";
        public const string MinsWhileAwayKey = "MinsWhileAwayKey";
        public const string BackupUserState = "BackupUserState";
        public const string RestoreUserState = "RestoreUserState";
        public const string PrestigeCountKey = "PrestigeCountKey";
        public const string prestigeDone = "PrestigeDone";
        public const string prestigeNotificationShown = "prestigeNotificationShown";
        public const string ServerSync = "Server_Sync";
        public const string UserWorth = "Server_Sync";

        #endregion

        /// <summary>
        /// Declared as float although the value is whole, so it combines with float time values
        /// without a cast.
        /// </summary>
        public const float TIME_BACKUP = 30;

        #endregion

        #region Vehicle Warehouse

        #region Keys

        public const string FleetSizeKey = "FleetSizeKey";
        public const string VehicleCountKey = "VehicleCountKey";
        public const string VehicleLevelKey = "VehicleLevelKey";
        /// <summary>
        /// Format key with a trailing underscore: string.Format(VehicleLevel, 3) gives
        /// "Vehicle_3_Level_", and anything appended after formatting becomes part of the same key.
        /// </summary>
        public const string VehicleLevel = "Vehicle_{0}_Level_";

        #endregion

        /// <summary>
        /// An integer bound: a loop with i &lt; MAX_FLEET_SIZE visits 17 slots, 0 to 16.
        /// </summary>
        public const int MAX_FLEET_SIZE = 17;

        #endregion

        #region Researches

        #region Keys

        /// <summary>
        /// These Key-suffixed strings are separate from the underscore prefixes below. For example,
        /// ResearchesDonePerTierKey and ResearchesDonePerTier_ never name the same entry.
        /// </summary>
        public const string ResearchesDonePerTierKey = "ResearchesDonePerTierKey";
        public const string researchCenterLevelKey = "ResearchCenterLevelKey";
        public const string CommonResearchLevelKey = "CommonResearchLevelKey";
        public const string EpicResearchLevelKey = "EpicResearchLevelKey";
        public const string ResearchesCountKey = "ResearchesCountKey";
        public const string EpicResearchesCountKey = "EpicResearchesCountKey";
        
        #endregion
        public const string WoolLevel = "WoolLevel";
        /// <summary>
        /// A prefix ending in an underscore, so appending an index gives a per-item key, such as
        /// "Common_Research_12". With MAX_REGULAR_RESEARCHES_COUNT at 39, indices 0 to 38 would
        /// give 39 distinct keys.
        /// </summary>
        public const string Common_Research = "Common_Research_";        
        /// <summary>
        /// The same prefix pattern. With MAX_EPIC_RESEARCHES_COUNT at 15, appending 0 to 14 gives
        /// keys from "Epic_Research_0" to "Epic_Research_14".
        /// </summary>
        public const string Epic_Research = "Epic_Research_";

        public const int MAX_REGULAR_RESEARCHES_COUNT = 39;

        public const int MAX_EPIC_RESEARCHES_COUNT = 15;

        /// <summary>
        /// Appending a tier number gives one key per tier; for example, 4 gives
        /// "ResearchesDonePerTier_4". MaxWoolResearchesTiersCount is 11, so indices 0 to 10 would
        /// cover that many tiers.
        /// </summary>
        public const string ResearchesDonePerTier = "ResearchesDonePerTier_";

        #endregion

        #region Misc Keys

        public const string LastUnlockedTier = "LastUnlockedTier";
        public const string HighestWoolLevelDiscovered = "HighestWoolLevelDiscovered";
        public const string HighestFarmValue = "HighestFarmValue";
        public const string Cash = "Cash";
        public const string SpiritWools = "SpiritWools";
        public const string CashOver_LifeTime = "CashOver_LifeTime";
        public const string Prestige_Earning = "Prestige_Earning";
        public const string SheepyBank_Count = "SheepyBank_Count";
        public const string SheepyBank_Level = "SheepyBank_Level";

        #endregion

        #region Score Keys
        /// <summary>
        /// Three of these values, the spirit wool, golden wool and golden biscuit totals, add a New
        /// suffix that their member names lack. Their stored entries are therefore separate from
        /// those under the older strings declared further down.
        /// </summary>
        public const string TotalCash = "TotalCash";
        public const string TotalCashOverLifeTime = "TotalCashOverLifeTime";
        public const string TotalPrestigeEarning = "TotalPrestigeEarning";
        public const string TotalSpiritWools = "TotalSpiritWoolsNew";
        public const string TotalWoolByLevel = "TotalWoolByLevel";
        public const string GoldenWool = "GoldenWoolNew";
        public const string GoldenBiscuit = "GoldenBiscuitNew";
        
        #endregion

        #region PiggyBank

        #region Keys

        public const string PiggyBank = "PiggyBank";
        public const string PiggyBankLevel = "PiggyBankLevel";
        public const string PiggyBankLevelNotificationKey = "PiggyBankLevelNotificationKey";
        public const string xCashMultKey = "xCashMultKey";
        #endregion

        #endregion
        // Deprecated Keys
        public const string TotalSpiritWoolsOld = "TotalSpiritWools";
        /// <summary>
        /// Together with the spirit wool string above, these give the bare strings without the New
        /// suffix. Values stored under both forms can exist side by side and can be read
        /// independently.
        /// </summary>
        public const string GoldenWoolOld = "GoldenWool";
        public const string GoldenBiscuitOld = "GoldenBiscuit";

        public const float ClickTimeInterval = 0.5f;

        #region Settings

        public const string MusicKey = "MusicKey";
        public const string SFXKey = "SFXKey";

        #endregion

        #region Parallax

        public const float BoundOffsetLeftForAnimation = 200f;
        public const float BoundOffsetForAnimation = 530f;

        #endregion

        public const float APP_STORE_ID = 1179336001f;

        #region Hourglass

        #region Keys

        /// <summary>
        /// The value adds a New suffix beyond the member name, so it does not share storage with an
        /// entry saved under the bare name.
        /// </summary>
        public const string DragonDenOpened = "DragonDenOpenedNew";
        public const string PermitShopOpened = "PermitShopOpened";

        #endregion

        #endregion

        #endregion

        #endregion

        #region General

        #region Declared Stores

        public const string StoreName = "GooglePlay";

        #endregion

        public const float dragDistanceToIgnoreTap = 7;
        public const string feedbackURL = "mailto:sheep.support%40studio.example?subject=Oh%20Sheep%21%20%7C%20Google%20Play%20%7C%20Feedback&body=%0D%0A%0D%0A%0D%0A%0D%0A%0D%0A%0D%0A%0D%0A%0D%0A%0D%0A%0D%0A%0D%0A%2A%2A%2A%2A%2A%2A%2A%2A%2A%2A%0D%0A%0D%0A_Version_%0D%0A_OS_%0D%0A_Platform_%0D%0A_Device_%0D%0A_Memory_%0D%0A_Language_%0D%0A_GPU_%0D%0A_Rated_%0D%0A_Level_";

        #region PlayerPrefKeys

        #region RatingGame

        public const string sessionNumber = "SessionNumber";
        public const string LastLogin = "LastLogin";
        public const string isAppRated = "isAppRated";
        public const string isAppRatedDeclined = "isAppRatedDeclined";
        public const string appRatedShown = "appRatedShown";
        public const string LifeTimeiAPCount = "LifeTimeiAPCount";

        public const int rateUsCriteriaOnPrestige = 5;

        #endregion

        #region Vehicle

        public const float vehicleSpeed = 3f;
        public const float vehicleDelay = 90f;
        public const float destinationOffset = 2.1f;
        public const float StayTime = 1f;

        #endregion

        #region  Notification

        #region Keys

        /// <summary>
        /// Every key in this block has a value identical to its member name, so searching stored
        /// data for the member name finds the entry directly.
        /// </summary>
        public const string BoostActiveKey = "BoostActiveKey";
        public const string DailyBonusClaimTimeKey = "DailyBonusClaimTimeKey";
        public const string BoostTimePassedKey = "BoostTimePassedKey";
        public const string BoostNotificationShown = "BoostNotificationShown";
        public const string EpicNotificationShown = "EpicNotificationShown";
        public const string NotificationCount = "NotificationCount";
        public const string NotificationType = "NotificationType";
        public const string PackageNotificationRewardType = "PackageNotificationRewardType";
        public const string PackageNotificationRewardQuantity = "PackageNotificationRewardQuantity";
        public const string NewsNotificationHeader = "NewsNotificationHeader";
        public const string NewsNotificationBody = "NewsNotificationBody";
        public const string NewsNotificationBtn = "NewsNotificationBtn";
        public const string WarningNotificationType = "WarningNotificationType";
        public const string DailyBonusNotificationType = "DailyBonusNotificationType";
        public const string MissionIDNotification = "MissionIDNotification";
        public const string GPSignInNotification = "GPSignInNotification";

        #endregion

        #region Shareable URL

        public const string AdjsutURLForShareButton = "https://app.adjust.com/7t2pvm";

        #endregion

        public const int IDToShowDragonDenNotification = 4;
        public const int IDToShowPermitShopNotification = 4;

        #endregion
        
        #region In-App Purchase

        #region Constants

        /// <summary>
        /// Held as float, which stores 2.99 only approximately (about 2.9900000095). An exact
        /// equality test against a separately computed price may therefore fail.
        /// </summary>
        public const float kIapIdPiggyBank_Price = 2.99f;

        public const float kIapIdSiloPermit_Price = 4.99f;

        #endregion

        #region Keys

        /// <summary>
        /// A separate string from SiloPermitState and PermitPurchasedKey. A flag written here is
        /// not seen through either of those keys.
        /// </summary>
        public const string SiloPermitPurchased = "SiloPermitPurchased";

        #endregion

        #region IAP Store And Platform Value

        public const string GooglePlayStore = "com.android.vending";

        #endregion

        #region IAP IDs

        /// <summary>
        /// The product ids in this region share one reverse-domain prefix and differ only in the
        /// last segment. Store lookups match ids character for character, so each string has to
        /// equal the id registered for its product.
        /// </summary>
        public const string kIapIdBoxfull = "com.velvomexstudios.tinydragons.google.sackful";

        public const string kIapIdCrate = "com.velvomexstudios.tinydragons.google.box";

        public const string kIapIdSuperCrate = "com.velvomexstudios.tinydragons.google.shinybox";

        public const string kIapIdTruckLoad = "com.velvomexstudios.tinydragons.google.wagonload";
        
        public const string kIapIdPiggyBank = "com.velvomexstudios.tinydragons.google.dragonbank";

        public const string kIapIdSiloPermit = "com.velvomexstudios.tinydragons.google.vaultpermit";

        public const string kIapId10Biscuits = "com.velvomexstudios.tinydragons.google.fierystrongbox";

        public const string kIapId100Biscuits = "com.velvomexstudios.tinydragons.google.burningtrunk";

        public const string kPublicKeyA5 = "JoCJyRY8AHZiI2lDHDY/kiYb29jrHhNiUFil4i483X2NP138A7DwfepLdHRalUxIGbUsSUgwnn8T92bDm8aq5vxE+";

        public const string kPublicKeyC2 = "Mw4rrdgOCVBwZ7s8nkQCEshXnexQExJBcHUksnSkY";

        public const string kPublicKeyX1 = "MIIBIjANBgkqhkiG9w0BAQEFAAOCAQ8AMIIBCgKCAQEAxm";

        public const string kPublicKeyB3 = "bvGIm0FtXM/F5VCMAn+MjltjesXgPOmY1G5Y1GGIO/ze7GWk8D1q1Moyd1yl0";
        
        public const string kPublicKeyT4 = "JoDEbxPpcicMdl6ZZNFovcb0wbWsO2gI2HZuTcDqOKyeJXX+UbwRP4gWs41dPHwpUvE/eXUEFpfV4aOlfiuvthj";

        public const string kPublicKeyZ8 = "HrOS0d6dvPOMJjZlvum3vsArC1+JPW/7lEByYOi18H6dce7jO23RPSyKTtBVUwIDAQAB";

        public const string kPublicKey = "MIIBIjANBgkqhkiG9w0BAQEFAAOCAQ8AMIIBCgKCAQEAg/b+rKb5mEgHowabthJ4dCtSfHElVKhph7RR+pCmAaMSyyS+Kkwd+efYTcAVmj7D6O3dFVi8UugVyyochQ6DVPaYAV53PG3KHAq12QsRqABYPq5j8qXCtKePIZWpgYBIc8lSKii98FqV2NuUWftLrmV7vD9Twp6Xx6JdMfGLwMljJ4UHj26RUHY399vIqVJ+4/q7XzNNGYp8HlNdp30QoQpau1GSdAvDtQhtS8zfbv22gEXVOx4jSe45OT9HiKqtIo5zvXZe3tA9mzmjNU/wHXyRMPIKlyJwKt01bLB3irIpJgF8sucnRA76UYKqj2fYHsoir3LiUmzdvEuMrgGIzwIDAQAB";

        #endregion

        #region IAP IDs With Discount 1

        /// <summary>
        /// Each discount id appends a suffix to its base id's last segment. The box-full product
        /// gains 30discount in tier 1, 50discount in tier 2 and 70discount in tier 3.
        /// </summary>
        public const string kIapIdBoxfullDiscount_1 = "com.velvomexstudios.tinydragons.google.sackful30discount";

        public const string kIapIdCrateDiscount_1 = "com.velvomexstudios.tinydragons.google.box30discount";

        public const string kIapIdSuperCrateDiscount_1 = "com.velvomexstudios.tinydragons.google.shinybox30discount";

        public const string kIapIdTruckLoadDiscount_1 = "com.velvomexstudios.tinydragons.google.wagonload30discount";

        /// <summary>
        /// Unlike the other tier-1 ids, these two carry different numbers in their suffix, 70 and
        /// 60. The suffix number therefore does not follow from the tier.
        /// </summary>
        public const string kIapIdPiggyBankDiscount_1 = "com.velvomexstudios.tinydragons.google.dragonbank70discount";

        public const string kIapIdSiloPermitDiscount_1 = "com.velvomexstudios.tinydragons.google.vaultpermit60discount";

        #endregion

        #region IAP IDs With Discount 2

        /// <summary>
        /// Tier 2 defines five ids and none for the piggy bank, so no constant exists for a tier-2
        /// piggy bank id.
        /// </summary>
        public const string kIapIdBoxfullDiscount_2 = "com.velvomexstudios.tinydragons.google.sackful50discount";

        public const string kIapIdCrateDiscount_2 = "com.velvomexstudios.tinydragons.google.box50discount";

        public const string kIapIdSuperCrateDiscount_2 = "com.velvomexstudios.tinydragons.google.shinybox50discount";

        public const string kIapIdTruckLoadDiscount_2 = "com.velvomexstudios.tinydragons.google.wagonload50discount";

        public const string kIapIdSiloPermitDiscount_2 = "com.velvomexstudios.tinydragons.google.vaultpermit80discount";

        #endregion

        #region IAP IDs With Discount 3

        /// <summary>
        /// Tier 3 defines four ids and leaves out both the piggy bank and the silo permit.
        /// </summary>
        public const string kIapIdBoxfullDiscount_3 = "com.velvomexstudios.tinydragons.google.sackful70discount";

        public const string kIapIdCrateDiscount_3 = "com.velvomexstudios.tinydragons.google.box70discount";

        public const string kIapIdSuperCrateDiscount_3 = "com.velvomexstudios.tinydragons.google.shinybox70discount";

        public const string kIapIdTruckLoadDiscount_3 = "com.velvomexstudios.tinydragons.google.wagonload70discount";

        #endregion

        #region StarterPackId

        public const string kIapIdStarterPack_1 = "com.velvomexstudios.tinydragons.google.starterpack";

        #endregion

        #region Cost To USD Conversion Table

        /// <summary>
        /// Two float arrays of eight slots each. kIapShop_Value2 is zero everywhere except slot 2,
        /// which holds 70, and kIapShop_Value has zeros in slots 4 and 5. Both fields are public
        /// static and not readonly, so any caller can replace the arrays or overwrite their
        /// elements at run time.
        /// </summary>
        public static float[] kIapShop_Value = new float[] { 1500f, 3250f, 3250f, 7000f, 0f, 0f, 10f, 70f };
        public static float[] kIapShop_Value2 = new float[] { 0f, 0f, 70f, 0f, 0f, 0f, 0f, 0f };

        /// <summary>
        /// Ten prices in the order given by the trailing comments. Anything that reads a price by
        /// index has to use the same order, or it gets another product's price.
        /// </summary>
        public static float[] kIapIdShop_Price = new float[] {
        4.99f, // kIapIdBoxfull
        9.99f, // kIapIdCrate
        9.99f, // kIapIdSuperCrate
        19.99f, // kIapIdTruckLoad
        4.99f, // kIapId1400Biscuit 
        2.99f, // kIapIdPiggyBank
        0.99f, // kIapId10Biscuits
        4.99f, // kIapIdSiloPermit
        4.99f, // kIapIdSiloPermit
        4.99f // kIapIdStarterPack
    };

        /// <summary>
        /// Tier-1 list of eight prices. Compared with the base list, the first four drop from 4.99,
        /// 9.99, 9.99 and 19.99 to 2.99, 6.99, 6.99 and 13.99.
        /// </summary>
        public static float[] kIapIdShop_Price_Discount_1 = new float[] {
        2.99f, // kIapIdBoxfullDiscount_1
        6.99f, // kIapIdCrateDiscount_1 
        6.99f, // kIapIdSuperCrateDiscount_1
        13.99f, // kIapIdTruckLoadDiscount_1
        1.99f, // kIapIdPiggyBank
        0.99f, // kIapId10Biscuits
        0.99f, // kIapId100Biscuits
        4.99f // kIapIdSiloPermit
    };

        /// <summary>
        /// Continues the decline: the first slot is 4.99 in the base list, 2.99 in tier 1, 1.99
        /// here and 0.99 in tier 3. The last slot holds 4.99 in every discount list.
        /// </summary>
        public static float[] kIapIdShop_Price_Discount_2 = new float[] {
        1.99f, // kIapIdBoxfullDiscount_2
        4.99f, // kIapIdCrateDiscount_2
        4.99f, // kIapIdSuperCrateDiscount_2
        9.99f, // kIapIdTruckLoadDiscount_2
        0.99f, // kIapIdPiggyBank
        0.99f, // kIapId10Biscuits
        0.99f, // kIapId100Biscuits
        4.99f // kIapIdSiloPermit      
    };

        /// <summary>
        /// The trailing comma after the last value is accepted by C# array initialisers, so this
        /// array still has exactly eight elements.
        /// </summary>
        public static float[] kIapIdShop_Price_Discount_3 = new float[] {
        0.99f, // kIapIdBoxfullDiscount_3
        2.99f, // kIapIdCrateDiscount_3
        2.99f, // kIapIdSuperCrateDiscount_3
        5.99f, // kIapIdTruckLoadDiscount_3
        0.99f, // kIapIdPiggyBank
        0.99f, // kIapId10Biscuits
        0.99f, // kIapId100Biscuits
        4.99f, // kIapIdSiloPermit
    };

        /// <summary>
        /// Maps each product id to its price, with 24 entries. Unlike the arrays, lookup here is by
        /// id rather than by position. The initialiser calls Add for each pair, so a repeated id
        /// would throw ArgumentException during static initialisation, which surfaces as
        /// TypeInitializationException when a static field is first used. The indexer throws
        /// KeyNotFoundException for an id that is not listed, while TryGetValue returns false
        /// instead.
        /// </summary>
        public static Dictionary<string, float> IAPPriceTable = new Dictionary<string, float>() {
            {kIapIdBoxfull, 4.99f },
            {kIapIdCrate, 9.99f },
            {kIapIdSuperCrate, 9.99f },
            {kIapIdTruckLoad, 19.99f },
            {kIapIdPiggyBank, 2.99f },
            {kIapIdSiloPermit, 4.99f },
            {kIapId10Biscuits, 0.99f },
            {kIapId100Biscuits, 4.99f },
            {kIapIdBoxfullDiscount_1, 2.99f },
            {kIapIdCrateDiscount_1, 6.99f },
            {kIapIdSuperCrateDiscount_1, 6.99f },
            {kIapIdTruckLoadDiscount_1, 13.99f },
            {kIapIdPiggyBankDiscount_1, 0.99f },
            {kIapIdSiloPermitDiscount_1, 1.99f },
            {kIapIdBoxfullDiscount_2, 1.99f },
            {kIapIdCrateDiscount_2, 4.99f },
            {kIapIdSuperCrateDiscount_2, 4.99f },
            {kIapIdTruckLoadDiscount_2, 9.99f },
            {kIapIdSiloPermitDiscount_2, 0.99f },
            {kIapIdBoxfullDiscount_3, 0.99f },
            {kIapIdCrateDiscount_3, 2.99f },
            {kIapIdSuperCrateDiscount_3, 2.99f },
            {kIapIdTruckLoadDiscount_3, 6.99f },
            {kIapIdStarterPack_1, 4.99f }
        };

        #endregion

        #endregion

        #region Analytics

        public const string CountryPrefsKey = "CountryPrefsKey";
        public const string AmountPaidKey = "AmountPaidKey";
        /// <summary>
        /// The value carries a Clicker prefix that the member name lacks, so searching stored data
        /// for the member name will not find it.
        /// </summary>
        public const string TutorialCompletedKey = "ClickerTutorialCompletedKey";
        public const string CloningPodEmptyTutorialCompletedKey = "CloningPodEmptyTutorialCompletedKey";
        public const string CloningPodFilledTutorialCompletedKey = "CloningPodFilledTutorialCompletedKey";
        public const string HouseTutorialCompletedKey = "HouseTutorialCompletedKey";
        public const string ShippingTutorialCountKey = "ShippingTutorialCountKey";
        public const string ResearchTutorialCompletedKey = "ResearchTutorialCompletedKey";

        #endregion
        
        #region Missions

        /// <summary>
        /// These prefixes end in an underscore and are distinct from the Key-suffixed names below.
        /// Appending a mission number such as 7 gives "Mission_Accomplished_7".
        /// </summary>
        public const string Mission_Accomplished = "Mission_Accomplished_";
        public const string Current_Mission_Id = "Current_Mission_Id_";
        public const string Mission_Quantity_Collected = "Mission_Quantity_Collected_";

        public const string CurrentMissionIdKey = "CurrentMissionIdKey";
        public const string MissionAccomplishedIdKey = "MissionAccomplishedIdKey";
        public const string MissionQuantityCollectedKey = "MissionQuantityCollectedKey";
        public const string MissionPercentageKey = "MissionPercentageKey";


        #endregion

        #region Drone Counter

        public const string DroneHitKey = "DroneHitKey";

        #endregion
        
        #region Egg Portal Ads

        public const string AdsWatchedPerFarm = "AdsWatchedPerFarm";
        public const string AdsWatchedLifeTime = "AdsWatchedLifeTime";

        #endregion

        #region News

        public const string NewsCountPerLevelKey = "NewsCountPerLevelKey";

        #endregion        

        public const string RemainingTimeForKey = "RemainingTimeForKey";

        #region AppUpdate

        #region Keys

        /// <summary>
        /// The value ends in Value, unlike the member name. Stored entries are identified by the
        /// string, not by the member name.
        /// </summary>
        public const string LiveVersionStringKey = "LiveVersionStringKeyValue";
        public const string MinVersionStringKey = "MinVersionStringKey";
        public const string GameUpdateURLKey = "GameUpdateURLKey";
        public const string GameMetaFilePathMineKey = "GameMetaFileHashMineKey";
        public const string GameLanguageFilePathMineKey = "GameLanguageFilePathMineKey";
        /// <summary>
        /// Like the other New-suffixed keys, this keeps its entry apart from one saved under the
        /// bare string.
        /// </summary>
        public const string SavedGameLanguageKey = "SavedGameLanguageKeyNew";
        public const string SnowEnabledKey = "SnowDisabledKey";
        public const string SnowSessionStateKey = "SnowSessionStateKey";

        #endregion

        #endregion

        #region Key Value

        public const string TitleIAPNotValid = "Error";
        public const string TitleAdsNotAvailable = "Warning";
        public const string DescriptionAdsNotAvailable = "DescriptionAdsNotAvailable";
        public const string LoadingAdPleaseWait = "LoadingAdPleaseWait";


        #endregion

        #region Analytics Type

        public const int AnalyticsTypeExceptionClient = 1;

        #endregion

        #region PanninCount

        #region Key Name

        public const string HousePanningCountKey = "HousePanningCountKey";
        public const string SiloPanningCountKey = "SiloPanningCountKey";
        public const string ShippingPanningCountKey = "ShippingPanningCountKey";
        public const string ResearchPanningCountKey = "ResearchPanningCountKey";

        public const string PermitPurchasedKey = "PermitPurchasedKey";
        public const string DogPurchasedKey = "DogPurchasedKey";
        public const string DogUseKey = "DogUseKey";
        /// <summary>
        /// Ends in an underscore, unlike PermitPurchasedKey, so an appended id forms a separate key
        /// for each permit, such as "PermitPurchased_2".
        /// </summary>
        public const string PermitPurchased = "PermitPurchased_";

        #endregion

        public const string IsPermitShopAlreadyOpened = "IsPermitShopAlreadyOpened";
        public const string IsDogKennelAlreadyOpened = "IsDogKennelAlreadyOpened";

        #endregion

        /// <summary>
        /// These are label-style values with spaces and capitals, unlike the key constants.
        /// Ordinary string equality matches them exactly and is case-sensitive, so "epic research"
        /// would not equal the first one.
        /// </summary>
        public const string EpicResearchResourceItemType = "Epic Research";
        public const string BoostResourceItemType = "Boost";
        public const string PermitResourceItemType = "Permit";
        public const string DailyLoginResourceItemType = "Daily Reward";
        public const string RandomGiftResourceItemType = "Random Gift";
        public const string BirdsResourceItemType = "Birds";
        public const string AdsResourceItemType = "Ads";
        public const string InAppResourceItemType = "InApp";
        public const string MissionsResourceItemType = "Missions";


        #region Dog

        #region Keys

        public const string DogSelected = "DogSelected";
        /// <summary>
        /// A prefix like PermitPurchased_, so appending an index gives one key per entry, such as
        /// "DogPurchased_1".
        /// </summary>
        public const string DogPurchased = "DogPurchased_";

        #endregion

        #endregion

    #endregion

    #region Date

    #region Key

    /// <summary>
    /// Indented less than the members above, but still inside Constants, as is everything down to
    /// the closing brace. Both values contain a space, which ordinary string keys allow.
    /// </summary>
    public const string INSTALL_DATE = "Install Date";
    public const string SPENDING_DATE = "Spending Date";

    #endregion

    #endregion

    #region Easter Sale

    #region Keys

    /// <summary>
    /// All three values add a New suffix beyond the member name, which keeps them apart from
    /// entries saved under the bare names.
    /// </summary>
    public const string EasterSaleStartTimeKey = "EasterSaleStartTimeKeyNew";
    public const string EasterDogNotificationCountKey = "EasterDogNotificationCountKeyNew";
    public const string EasterStorkNotificationCountKey = "EasterStorkNotificationCountKeyNew";

    #endregion

    #endregion

    #region SpinWheel

    #region Keys

    public const string SpinWheelCountKey = "SpinWheelCountKey";
    public const string LifeTimeSpinsCountKey = "LifeTimeSpinsCountKey";

    #endregion

    #endregion

    #region ProbabilityPopup

    #region keys

    public const string probabilityFactor = "probabilityFactor";
    public const string probabilityShown = "probabilityShown";

    #endregion

    #endregion

    #region F2P

    #region Keys

    public const string F2PTriggerTime = "F2PTriggerTime";
    public const string F2PClaimedTime = "F2PClaimedTime";
    public const string HaveClaimedF2PBefore = "HaveClaimedF2PBefore";
    public const string siloDiscountLevel = "siloDiscountLevel";
    public const string inAppsDiscountLevel = "inAppsDiscountLevel";
    public const string piggyBankDiscountLevel = "piggyBankDiscountLevel";
    public const string rewardClaimType = "rewardClaimType";

    #endregion

    #endregion

    #region LiveOps

    #region LiveOps Keys

    /// <summary>
    /// Most values repeat their member names. Exceptions include noneEvent, whose value is the
    /// lowercase word none, and OfferTime, whose value is LiveOfferTime. Matching incoming text
    /// against them is exact and case-sensitive.
    /// </summary>
    public const string DebugEnable = "DebugEnable";    
    public const string noneEvent = "none";
    public const string OfferAvailable = "OfferAvailable";
    public const string Probability = "Probability";
    public const string EventMultiplier = "EventMultiplier";
    public const string simpleReward = "SimpleReward";
    public const string EventType = "EventType";
    public const string OfferTime = "LiveOfferTime";
    public const string LiveOpsJsonData = "LiveOpsJsonData";
    public const string HelpshiftButton = "HelpshiftButton";
    public const string LiveOpsEventJsonData = "LiveOpsEventJsonData";
    public const string OfferClaimed = "OfferClaimed";
    public const string ExpiryTime = "ExpiryTime";
    public const string EventStartTime = "EventStartTime";
    
    public const string HolidayBundle = "HolidayBundle";
    public const string OpenURL = "OpenURL";
    public const string News = "News";
    public const string SpinWheel = "SpinWheel";
    /// <summary>
    /// Short multiplier labels: 2x, 3x, 4x and 8x. As strings they match only identical text, so
    /// "2X" would not match the first one.
    /// </summary>
    public const string WheelProbability_2x = "2x";
    public const string WheelProbability_3x = "3x";
    public const string WheelProbability_4x = "4x";
    public const string WheelProbability_8x = "8x";
    public const string NowEvent = "NowEvent";

    // meta data parsing key
    public const string DailyEvent = "DailyEvent";
    /// <summary>
    /// Together with DailyEvent above, these give one name for each period: day, week and month.
    /// </summary>
    public const string WeeklyEvent = "WeeklyEvent";
    public const string MonthlyEvent = "MonthlyEvent";

    public const string LiveopsIdHistory = "LiveopsIdHistory";

    #endregion

    #endregion

    #region StarterPackPopup

    #region Keys

    public const string IsStarterPackRunning = "IsStarterPackRunning";
    public const string StarterPackCurrentTime = "StarterPackCurrentTime";
    public const string IsStarterPackClaimed = "IsStarterPackClaimed";
    public const string SPStartTime = "SPStartTime";
    public const string SPNotification = "SPNotification";
    public const string SPNotification1 = "SPNotification1";
    public const string SPInitialTime = "SPInitialTime";
    public const string SPFirstOpened = "SPFirstOpened";

    #endregion

    #endregion

    #region Meta Data

    #region Key

    public const string MetaDataPathAmazonDev = "MetaDataPathAmazonDev";
    public const string MetaDataPathAndroidDev = "MetaDataPathAndriodDev";
    public const string MetaDataPathIOSDev = "MetaDataPathIOSDev";
    public const string MetaDataPathWindowsDev = "MetaDataPathWindowsDev";
    public const string MetaDataPathXiaomiDev = "MetaDataPathXiaomiDev";    
    public const string MetaDataPathDev = "MetaDataPathDev";

    #endregion

    #endregion

    #region Trophy Cabnet

    #region Keys

    public const string TrophyCabnetSheepCount = "TrophyCabnetSheepCountLevel";
    public const string IsTrophyCabnetInitialized = "IsTrophyCabnetInitialized";

    public const string TrophyName = "Trophy";
    public const string TrophyType = "TrophyType";
    /// <summary>
    /// Also the prefix of every pair name in serverKeyDefaultValue, such as Level3 in "Level3=0".
    /// </summary>
    public const string ServerKeyIndex = "Level";
    public const string ServerKeyTrophyCabnet = "TrophyCabnetServerKey";
    public const string trophyCabnetNotification = "trophyCabnetNotification";

    /// <summary>
    /// Semicolon-separated name=value pairs from Level1 to Level15, all set to zero; the 15 pairs
    /// match MaxWoolLevelCount. Splitting on ';' gives 15 parts with no empty last part, because
    /// there is no trailing semicolon. Splitting a part such as "Level7=0" on '=' then gives the
    /// name Level7 and the value 0.
    /// </summary>
    public const string serverKeyDefaultValue = "Level1=0;Level2=0;Level3=0;Level4=0;Level5=0;Level6=0;Level7=0;Level8=0;Level9=0;Level10=0;Level11=0;Level12=0;Level13=0;Level14=0;Level15=0";

    #endregion

    #region Analytics Values

    public const string analyticsBronze = "Trophy Bronze";
    public const string analyticsSilver = "Trophy Silver";
    public const string analyticsGold = "Trophy Gold";
    public const string analyticsPlatinum = "Trophy Platinum";

    #endregion

    #endregion

        #region Screenshot

        public const string screenShotName = "MapScreenShot.png";

        public const string unlockedPetImageName = "UnlockedPet.png";

        /// <summary>
        /// Integer size 740 by 960, a width-to-height ratio of 37:48, about 0.77, so the shape is
        /// taller than it is wide.
        /// </summary>
        public const int screenWidth = 740;

        public const int screenHeight = 960;

        #endregion

        #region Virality

        #region Link
        public const string sharableLink = "https://app.adjust.com/hlwb4x";

        public const string viralityPetUnlockShareLink = "https://app.adjust.com/nc0i7p";

        public const string HashTagTinyGames = "#tinyappsbigfun";
        #endregion

        #region Keys

        public const string ViralityPuzzlePiecesFound = "ViralityPuzzlePiecesFound";

        public const string ViralityPuzzlePiecesClaimed = "ViralityPuzzlePiecesClaimed";

        public const string ViralitySeenTheStory = "ViralitySeenTheStory";

        public const string IsUserTakenToKennel = "IsUserTakenToKennel";

        public const string viralityNotificationFired = "viralityNotificationFired";

        public const string IsAlreadyNotifyForCurrentLevel = "IsAlreadyNotifyForCurrentLevel";
        #endregion
        #endregion

        #region Rewarded Ads

        #region Keys

        public const string isRewardedAdsActivated = "isRewardedAdsActivated";

        public const string isRewardedFirstTime = "isRewardedFirstTime";

        public const string AdsWatchedCount = "AdsWatchedCount";

        #endregion

        #endregion

        #region UI Open Events

        /// <summary>
        /// Unlike most of the class, these are public static fields that are neither const nor
        /// readonly. Any code can reassign one at run time, and every later reader sees the new
        /// text. They are set in declaration order during the class's static initialisation.
        /// </summary>
        public static string UI_MARKET_OPEN_EVENT = "UI Market";
        public static string UI_SILO_OPEN_EVENT = "UI Silo";
        public static string UI_SHEEPY_BANK_OPEN_EVENT = "UI Sheepy Bank";
        public static string UI_RESEARCH_REGULAR_OPEN_EVENT = "UI Research Regular";
        public static string UI_RESEARCH_PREMIUM_OPEN_EVENT = "UI Research Premium";
        public static string UI_SHEARING_CENTER_OPEN_EVENT = "UI Shearing Center";
        public static string UI_PERMIT_OPEN_EVENT = "UI Permit";
        public static string UI_BOOST_OPEN_EVENT = "UI Boost";
        public static string UI_SHIPPING_CENTER_OPEN_EVENT = "UI Shipping Depot";
        public static string UI_MISSION_OPEN_EVENT = "UI Mission";
        public static string UI_MAIN_MENU_OPEN_EVENT = "UI Main Menu";
        public static string UI_STATS_OPEN_EVENT = "UI Stats";
        public static string UI_KENNEL_OPEN_EVENT = "UI Kennel";
        public static string UI_SPIN_WHEEL_OPEN_EVENT = "UI Spin Wheel";
        public static string UI_NEWS_OPEN_EVENT = "UI News";
        public static string UI_INBOX_OPEN_EVENT = "UI Inbox";
        public static string UI_TROPHY_CABNET_OPEN_EVENT = "UI Trophy";

        #endregion

        #endregion

    }
}
