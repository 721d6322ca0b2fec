/*
 * Gives the program one shared, lazily created registry accessor and a set of static properties
 * that read and write named values under its base key and several of its subkeys. On a cache miss,
 * each getter calls the instance's GetString, GetInteger, GetInt64 or GetBoolean with a value
 * name, a fallback and often a subkey, then stores the result in a private static field. Setters
 * compare the new value with that field, and only when they differ do they update it and call
 * SetValue with the same name and subkey. Every static property goes through The, so the first one
 * constructs the instance, and its constructor creates the base key and subkeys before any read.
 * Reset clears a group of caches so that later reads go back to the registry, and two properties
 * translate between stored tokens and in-memory names.
 */
using System;
using System.Security;
using System.IO;
using System.Text;

namespace CsLib
{
    /// <summary>
    /// Registry-backed settings store built on RegistryBase. Settings are exposed as static
    /// properties, and registry access goes through the single instance returned by The.
    /// </summary>
    public class GvRegistry : RegistryBase
    {

        #region this class will be a singleton

        /// <summary>
        /// Holds the one instance. It stays null until The is first read, and from then on every
        /// static property uses the same object.
        /// </summary>
        private static GvRegistry _theGvRegistry = null;

        /// <summary>
        /// Creates the instance on the first access through the protected constructor and returns
        /// that same object on later calls. The constructor creates keys, so the first call has
        /// registry side effects.
        /// </summary>
        public static GvRegistry The
        {
            get { 
                if(_theGvRegistry == null)
                    _theGvRegistry = new GvRegistry();
                return _theGvRegistry;
            }
        }

        #endregion

        #region between this application and all others in the K-Frame Menu

        /// <summary>
        /// Reads ApplicationDesignFolder from the DebugOptions subkey with an empty fallback. The
        /// cache test is IsNullOrEmpty, so a missing or empty stored value is looked up again on
        /// every read instead of being remembered.
        /// </summary>
        public static string ApplicationDesignFolder
        {
            get
            {
                if(string.IsNullOrEmpty(_applicationDesignFolder))
                    _applicationDesignFolder = The.GetString("ApplicationDesignFolder", string.Empty, "DebugOptions");
                return _applicationDesignFolder;
            }
            set
            {
                // This is the setter pattern used throughout the class. A value equal to the cache
                // causes no registry write. A non-null value assigned before any read compares
                // unequal to the still-null cache, so it is written.
                if (value != _applicationDesignFolder)
                {
                    _applicationDesignFolder = value;
                    The.SetValue("ApplicationDesignFolder", value, "DebugOptions");
                }
            }
        }
        /// <summary>
        /// Clearing the cache before deleting means the next read of ApplicationDesignFolder
        /// queries the registry again and returns the empty fallback instead of the old path.
        /// </summary>
        public static void RemoveApplicationDesignFolderValue()
        {
            _applicationDesignFolder = null; // nuke the cached value
            The.DeleteValue("ApplicationDesignFolder", "DebugOptions");
        }

        /// <summary>
        /// Relative base key that the subkey names used here sit under, as the detail messages in
        /// GetWhetherLanguageResourceValueExists describe. The constructor ensures this key exists
        /// before any other access.
        /// </summary>
        public override string BaseKeyPath
        {
            get { return @"Software\IxmeZo\K-FrameMenu"; }
        }

        /// <summary>
        /// Builds the absolute form of the same path from CompanyKeyName and a literal menu
        /// segment, prefixed with the current-user hive name. It is a plain string and does not
        /// read BaseKeyPath or SwitcherMenuKeyName.
        /// </summary>
        public static string SwitcherMenuFullKeyPath
        {
            get { return @"HKEY_CURRENT_USER\Software\" + CompanyKeyName + @"\K-FrameMenu"; }
        }

        /// <summary>
        /// Uses the value name BackupPath under the local backup subkey. ScheduledBackupPath uses
        /// the same value name, and only the subkey separates them. The fallback is null, so while
        /// nothing is stored the getter goes back to the registry on each read.
        /// </summary>
        public static string BackupPath
        {
            get
            {
                if(string.IsNullOrEmpty(_localBackupPath))
                    _localBackupPath = The.GetString("BackupPath", null, @"StillStore\Local Backup Settings");
                return _localBackupPath;
            }
            set
            {
                if (value != _localBackupPath)
                {
                    _localBackupPath = value;
                    The.SetValue("BackupPath", value, @"StillStore\Local Backup Settings");
                }
            }
        }

        /// <summary>
        /// Same value name as BackupPath, but under the scheduled backup subkey. It keeps its own
        /// cache, so setting one property never changes what the other returns.
        /// </summary>
        public static string ScheduledBackupPath
        {
            get
            {
                if(string.IsNullOrEmpty(_scheduledBackupPath))
                    _scheduledBackupPath = The.GetString("BackupPath", null, @"StillStore\Scheduled Backup Settings");
                return _scheduledBackupPath;
            }
            set
            {
                if (value != _scheduledBackupPath)
                {
                    _scheduledBackupPath = value;
                    The.SetValue("BackupPath", value, @"StillStore\Scheduled Backup Settings");
                }
            }
        }

        /// <summary>
        /// Integer settings use a nullable cache where null means not loaded yet. After GetInteger
        /// runs the field holds a number, so the cast cannot meet null. Here 0 is the fallback
        /// passed in for a missing value.
        /// </summary>
        public static int ScheduledTimeTypeReg
        {
            get
            {
                if(_scheduledTimeType == null)
                    _scheduledTimeType = The.GetInteger("BackupTimeType", 0, @"StillStore\Scheduled Backup Settings");
                // ReSharper disable PossibleInvalidOperationException
                return (int)_scheduledTimeType;
                // ReSharper restore PossibleInvalidOperationException
            }
            set
            {
                // Comparing an int with an int? lifts the operator. While the cache is still null
                // the test is true, so a set before any get always writes to the registry, even if
                // the stored value is already the same.
                if (value != _scheduledTimeType)
                {
                    _scheduledTimeType = value;
                    The.SetValue("BackupTimeType", value, @"StillStore\Scheduled Backup Settings");
                }
            }
        }

        /// <summary>
        /// String counterpart of the scheduled time fields, stored as BackupDays. The fallback is
        /// null, so a missing value is read again on each access.
        /// </summary>
        public static string ScheduledDaysReg
        {
            get
            {
                if(string.IsNullOrEmpty(_scheduledBackupDays))
                    _scheduledBackupDays = The.GetString("BackupDays", null, @"StillStore\Scheduled Backup Settings");
                return _scheduledBackupDays;
            }
            set
            {
                if (value != _scheduledBackupDays)
                {
                    _scheduledBackupDays = value;
                    The.SetValue("BackupDays", value, @"StillStore\Scheduled Backup Settings");
                }
            }
        }

        /// <summary>
        /// Fallback hour is 12. With neither BackupHour nor BackupMin stored, this pair reads as
        /// hour 12, minute 0.
        /// </summary>
        public static int ScheduledBackupHour
        {
            get
            {
                if(_scheduledBackupHour == null)
                    _scheduledBackupHour = The.GetInteger("BackupHour", 12, @"StillStore\Scheduled Backup Settings");
                // ReSharper disable PossibleInvalidOperationException
                return (int)_scheduledBackupHour;
                // ReSharper restore PossibleInvalidOperationException
            }
            set
            {
                if (value != _scheduledBackupHour)
                {
                    _scheduledBackupHour = value;
                    The.SetValue("BackupHour", value, @"StillStore\Scheduled Backup Settings");
                }
            }
        }

        /// <summary>
        /// Minute part of the scheduled time, with fallback 0. It is read and cached separately
        /// from the hour, so each can be set on its own.
        /// </summary>
        public static int ScheduledBackupMin
        {
            get
            {
                if(_scheduledBackupMin == null)
                    _scheduledBackupMin = The.GetInteger("BackupMin", 0, @"StillStore\Scheduled Backup Settings");
                // ReSharper disable PossibleInvalidOperationException
                return (int)_scheduledBackupMin;
                // ReSharper restore PossibleInvalidOperationException
            }
            set
            {
                if (value != _scheduledBackupMin)
                {
                    _scheduledBackupMin = value;
                    The.SetValue("BackupMin", value, @"StillStore\Scheduled Backup Settings");
                }
            }
        }

        /// <summary>
        /// Boolean settings follow the same nullable-cache scheme as the integers. Here the
        /// analyzer suppression wraps the null check as well as the cast.
        /// </summary>
        public static bool EnableSchedule
        {
            get
            {
                // ReSharper disable PossibleInvalidOperationException
                if(_enableSchedule == null)
                    _enableSchedule = The.GetBoolean("EnableSchedule", false, @"StillStore\Scheduled Backup Settings");
                return (bool)_enableSchedule;
                // ReSharper restore PossibleInvalidOperationException
            }
            set
            {
                if (value != _enableSchedule)
                {
                    _enableSchedule = value;
                    The.SetValue("EnableSchedule", value, @"StillStore\Scheduled Backup Settings");
                }
            }
        }

        #endregion


        // ********************** key paths **********************

        public static string CompanyKeyName
        {
            // Supplies the same segment that BaseKeyPath spells out literally.
            // SwitcherMenuFullKeyPath is the only place that concatenates it.
            get { return "IxmeZo"; }  
        }

        public static string SwitcherMenuKeyName
        {
            get { return "K-FrameMenu"; }  
        }

        // ********************** CplSourcePort **********************

        public static int CplSourcePort
        {
            // Reads CplSourcePort from DebugOptions, with 6130 as the fallback passed to
            // GetInteger when nothing is stored.
            get
            {
                if(_cplSourcePort == null)
                    _cplSourcePort = The.GetInteger("CplSourcePort", 6130, "DebugOptions");
                // ReSharper disable PossibleInvalidOperationException
                return (int)_cplSourcePort;
                // ReSharper restore PossibleInvalidOperationException
            }
            set
            {
                if (value != _cplSourcePort)
                {
                    _cplSourcePort = value;
                    The.SetValue("CplSourcePort", value, "DebugOptions");
                }
            }
        }

        /// <summary>
        /// Subkey names in the Windows registry ignore case, so TimestampLog here and TimeStampLog
        /// in TimeStampLog's getter refer to the same TimeStamp value. Each property still keeps
        /// its own cache and its own fallback, null here and empty there.
        /// </summary>
        public static string DiagnosticLogTimestamp
        {
            get
            {
                if(string.IsNullOrEmpty(_diagnosticLogTimestamp))
                    _diagnosticLogTimestamp = The.GetString("TimeStamp", null, "TimestampLog");
                return _diagnosticLogTimestamp;
            }
            set
            {
                if (value != _diagnosticLogTimestamp)
                {
                    _diagnosticLogTimestamp = value;
                    The.SetValue("TimeStamp", value, "TimestampLog");

                }
            }
        }

        /// <summary>
        /// Read with GetInt64 from the Logging subkey with fallback 1L. It is paired with
        /// FileAgeUnit only by name, and nothing in this class combines the two.
        /// </summary>
        public static long FileAgeThreshold
        {
            get
            {
                if(_fileAgeThreshold == null)
                    _fileAgeThreshold = The.GetInt64("FileAgeThreshold", 1L, "Logging");
                // ReSharper disable PossibleInvalidOperationException
                return (long)_fileAgeThreshold;
                // ReSharper restore PossibleInvalidOperationException
            }
            set
            {
                if (value != _fileAgeThreshold)
                {
                    _fileAgeThreshold = value;
                    The.SetValue("FileAgeThreshold", value, "Logging");
                }
            }
        }

        /// <summary>
        /// Fallback unit text is Weeks. The text is cached as read and never checked against a
        /// fixed list here.
        /// </summary>
        public static string FileAgeUnit
        {
            get
            {
                if(string.IsNullOrEmpty(_fileAgeUnit))
                    _fileAgeUnit = The.GetString("FileAgeUnit", "Weeks", "Logging");
                return _fileAgeUnit;
            }
            set
            {
                if (value != _fileAgeUnit)
                {
                    _fileAgeUnit = value;
                    The.SetValue("FileAgeUnit", value, "Logging");
                }
            }
        }

        /// <summary>
        /// Read through GetInteger, then widened into the long? cache and returned as long. The
        /// setter passes the long on to SetValue, and 10000 is the fallback.
        /// </summary>
        public static long FileCountThreshold
        {
            get
            {
                if(_fileCountThreshold == null)
                    _fileCountThreshold = The.GetInteger("FileCountThreshold", 10000, "Logging");
                // ReSharper disable PossibleInvalidOperationException
                return (long)_fileCountThreshold;
                // ReSharper restore PossibleInvalidOperationException
            }
            set
            {
                if (value != _fileCountThreshold)
                {
                    _fileCountThreshold = value;
                    The.SetValue("FileCountThreshold", value, "Logging");
                }
            }
        }

        /// <summary>
        /// Fallback is a composite format string. Argument 0 is padded to four digits, so 7 becomes
        /// 0007, and argument 1 is formatted as a two-digit day, abbreviated month and two-digit
        /// year.
        /// </summary>
        public static string FileNameTemplate
        {
            get
            {
                if(string.IsNullOrEmpty(_fileNameTemplate))
                    _fileNameTemplate = The.GetString("FileNameTemplate", "MMS-{1:dd-MMM-yy}-{0:0000}.xml", "Logging");
                return _fileNameTemplate;
            }
            set
            {
                if (value != _fileNameTemplate)
                {
                    _fileNameTemplate = value;
                    The.SetValue("FileNameTemplate", value, "Logging");
                }
            }
        }

        /// <summary>
        /// Fallback unit text is Megabytes. It is paired by name with FileSizeThreshold, whose
        /// fallback is 1.
        /// </summary>
        public static string FileSizeUnit
        {
            get
            {
                if(string.IsNullOrEmpty(_fileSizeUnit))
                    _fileSizeUnit = The.GetString("FileSizeUnit", "Megabytes", "Logging");
                return _fileSizeUnit;
            }
            set
            {
                if (value != _fileSizeUnit)
                {
                    _fileSizeUnit = value;
                    The.SetValue("FileSizeUnit", value, "Logging");
                }
            }
        }

        /// <summary>
        /// Level name read from Logging, with fallback Warning. It is stored and returned as text,
        /// not as an enum.
        /// </summary>
        public static string FileLogLevelThreshold
        {
            get
            {
                if(string.IsNullOrEmpty(_fileLogLevelThreshold))
                    _fileLogLevelThreshold = The.GetString("FileLogLevelThreshold", "Warning", "Logging");
                return _fileLogLevelThreshold;
            }
            set
            {
                if (value != _fileLogLevelThreshold)
                {
                    _fileLogLevelThreshold = value;
                    The.SetValue("FileLogLevelThreshold", value, "Logging");
                }
            }
        }

        /// <summary>
        /// Same GetInt64 read as FileAgeThreshold, with fallback 1L under the Logging subkey.
        /// </summary>
        public static long FileSizeThreshold
        {
            get
            {
                if(_fileSizeThreshold == null)
                    _fileSizeThreshold = The.GetInt64("FileSizeThreshold", 1L, "Logging");
                // ReSharper disable PossibleInvalidOperationException
                return (long)_fileSizeThreshold;
                // ReSharper restore PossibleInvalidOperationException
            }
            set
            {
                if (value != _fileSizeThreshold)
                {
                    _fileSizeThreshold = value;
                    The.SetValue("FileSizeThreshold", value, "Logging");
                }
            }
        }

        // ********************** frame **********************

        public static string FrameIPAddress
        {
            // No subkey argument is passed, so FrameIp lives directly under the base key. The
            // fallback is the loopback address 127.0.0.1.
            get
            {
                if(string.IsNullOrEmpty(_frameIPAddress))
                    _frameIPAddress = The.GetString("FrameIp", "127.0.0.1");
                return _frameIPAddress;
            }
            set
            {
                if (value != _frameIPAddress)
                {
                    _frameIPAddress = value;
                    The.SetValue("FrameIp", value);
                }
            }
        }

        /// <summary>
        /// Stored directly under the base key, with fallback ksp.
        /// </summary>
        public static string KSPAppName
        {
            get
            {
                if (string.IsNullOrEmpty(_kspAppName))
                    _kspAppName = The.GetString("KSPAppName", "ksp");
                return _kspAppName;
            }
            set
            {
                if (value != _kspAppName)
                {
                    _kspAppName = value;
                    The.SetValue("KSPAppName", value);
                }
            }
        }

        /// <summary>
        /// Stored directly under the base key. The fallback is an absolute folder path that ends
        /// with a backslash, so callers can append a file name directly.
        /// </summary>
        public static string GvMenuPath
        {
            get
            {
                if (string.IsNullOrEmpty(_gvMenuPath))
                    _gvMenuPath = The.GetString("GvMenuPath", @"C:\Program Files\IxmeZo\K-Frame Menu\");
                return _gvMenuPath;
            }
            set
            {
                if (value != _gvMenuPath)
                {
                    _gvMenuPath = value;
                    The.SetValue("GvMenuPath", value);
                }
            }
        }

        /// <summary>
        /// Value name GarbageTimerInterval under DebugOptions, with fallback 0. The property name
        /// records the unit as milliseconds, but the stored name does not.
        /// </summary>
        public static int GarbageTimerIntervalInMilliseconds
        {
            get
            {
                if(_garbageTimerIntervalInMilliseconds == null)
                    _garbageTimerIntervalInMilliseconds = The.GetInteger("GarbageTimerInterval", 0, "DebugOptions");
                // ReSharper disable PossibleInvalidOperationException
                return (int)_garbageTimerIntervalInMilliseconds;
                // ReSharper restore PossibleInvalidOperationException
            }
            set
            {
                if (value != _garbageTimerIntervalInMilliseconds)
                {
                    _garbageTimerIntervalInMilliseconds = value;
                    The.SetValue("GarbageTimerInterval", value, "DebugOptions");
                }
            }
        }

        /// <summary>
        /// Checks whether the LanguageResourceFolder value is set under the DebugOptions key.
        /// </summary>
        /// <param name="detail">if we return <c>false</c>, we will tell you what was wrong in
        /// <paramref name="detail"/></param>
        public bool GetWhetherLanguageResourceValueExists(out string detail)
        {
            // Checks run from the outside in: base key, then the DebugOptions subkey, then the
            // value. detail therefore names the first missing level, and ret becomes true only
            // when the value is present and not blank. The method reads the registry directly and
            // bypasses the static cache.
            var ret = false;
            detail = string.Empty;
            // A null subkey is used here to test the base key itself, as the message set in the
            // matching else branch shows.
            if (IsKeyPresentUnderBasePath(null))
            {
                if (IsKeyPresentUnderBasePath("DebugOptions"))
                {
                    var s = GetString("LanguageResourceFolder", null, "DebugOptions");
                    // Whitespace-only text counts as absent here. That is stricter than the
                    // IsNullOrEmpty test the LanguageResourceFolder getter uses.
                    if(!string.IsNullOrWhiteSpace(s)) 
                        ret = true;
                    else 
                        detail = "the value LanguageResourceFolder is not found";
                }
                else
                {
                    detail = "the key DebugOptions under the applications key " + BaseKeyPath + " is not there";
                }
            }
            else
            {
                detail = "the base application key " + BaseKeyPath + " is not there (Is the bitness correct?)";
            }

            return ret;
        }

        /// <summary>
        /// Member names match the four names SwitcherSystemType's getter maps stored tokens to. A
        /// stored token outside that mapping does not match any member.
        /// </summary>
        public enum E_RegistrySystemModel
        {
            KayenneSystem,
            KarreraSystem,
            KayenneKFrame,
            KarreraKFrame
        }

        /// <summary>
        /// On first load this maps the stored uppercase token to a panel name. The second and third
        /// tokens in the switch both fold into the same name, and any other token is cached
        /// unchanged. The default token maps to the first name.
        /// </summary>
        public static string InstalledPanelType
        {
            get {
                if(string.IsNullOrEmpty(_installedPanelType))
                {
                    _installedPanelType = The.GetString("PanelType", "KAYENNE");
                    switch (_installedPanelType)
                    {
                        case "KAYENNE":
                            _installedPanelType = "KayennePanel";
                            break;
                        case "KARRERA":
                        case "TAKO":
                            _installedPanelType = "TakoPanel";
                            break;
                    }
                }

                return _installedPanelType;
            }
            set 
            {
                if(value != _installedPanelType)
                {
                    _installedPanelType = value;
                    // The cache already holds the panel name at this point. Reassigning value here
                    // only changes what is written, so the registry receives the uppercase token.
                    // A name not listed is written as given.
                    switch (value)
                    {
                        case "KayennePanel":
                            value = "KAYENNE";
                            break;
                        case "TakoPanel":
                            value = "KARRERA";
                            break;
                    }

                    The.SetValue("PanelType", value);
                }
            }
        }

        // ********************** more --- general debug mode **********************

        public static bool IsAddingPidTid
        {
            // Read from Logging with fallback false, then cached like the other boolean settings.
            get
            {
                if(_isAddingPidTid == null)
                    _isAddingPidTid = The.GetBoolean("AddPidTid", false, "Logging");
                // ReSharper disable PossibleInvalidOperationException
                return (bool)_isAddingPidTid;
                // ReSharper restore PossibleInvalidOperationException
            }
            set
            {
                if (value != _isAddingPidTid)
                {
                    _isAddingPidTid = value;
                    The.SetValue("AddPidTid", value, "Logging");
                }
            }
        }

        /// <summary>
        /// One of the few boolean settings whose fallback is true. A missing UseCategoryAsLogLevel
        /// therefore reads as enabled.
        /// </summary>
        public static bool UseCategoryAsLogLevel
        {
            get
            {
                if(_useCategoryAsLogLevel == null)
                    _useCategoryAsLogLevel = The.GetBoolean("UseCategoryAsLogLevel", true, "Logging");
                // ReSharper disable PossibleInvalidOperationException
                return (bool)_useCategoryAsLogLevel;
                // ReSharper restore PossibleInvalidOperationException
            }
            set
            {
                if (value != _useCategoryAsLogLevel)
                {
                    _useCategoryAsLogLevel = value;
                    The.SetValue("UseCategoryAsLogLevel", value, "Logging");
                }
            }
        }

        /// <summary>
        /// Stored as IsDisplayingKnobInfo under DebugOptions, which differs from the property name.
        /// </summary>
        public static bool IsDisplayingKnobDebugInformation
        {
            get
            {
                if(_isDisplayingKnobDebugInformation == null)
                    _isDisplayingKnobDebugInformation = The.GetBoolean("IsDisplayingKnobInfo", false, "DebugOptions");
                // ReSharper disable PossibleInvalidOperationException
                return (bool)_isDisplayingKnobDebugInformation;
                // ReSharper restore PossibleInvalidOperationException
            }
            set
            {
                if (value != _isDisplayingKnobDebugInformation)
                {
                    _isDisplayingKnobDebugInformation = value;
                    The.SetValue("IsDisplayingKnobInfo", value, "DebugOptions");
                }
            }
        }

        /// <summary>
        /// GetBoolean is called with only a name, so the value sits under the base key. The setter
        /// writes value.ToString(), the text True or False, rather than the bool overload that
        /// IsAddingPidTid uses.
        /// </summary>
        public static bool IsForcingFullScreen
        {
            get
            {
                if(_isForcingFullScreen == null)
                    _isForcingFullScreen = The.GetBoolean("IsForceFullScreen");
                // ReSharper disable PossibleInvalidOperationException
                return (bool)_isForcingFullScreen;
                // ReSharper restore PossibleInvalidOperationException
            }
            set
            {
                if (value != _isForcingFullScreen)
                {
                    _isForcingFullScreen = value;
                    The.SetValue("IsForceFullScreen", value.ToString());
                }
            }
        }

        /// <summary>
        /// Read from DebugOptions with fallback false. Like IsForcingFullScreen, it writes its
        /// value back as text.
        /// </summary>
        public static bool IsLogMessageWindow
        {
            get
            {
                if(_isLogMessageWindow == null)
                    _isLogMessageWindow = The.GetBoolean("IsLogMessageWindow", false, "DebugOptions");
                // ReSharper disable PossibleInvalidOperationException
                return (bool)_isLogMessageWindow;
                // ReSharper restore PossibleInvalidOperationException
            }
            set
            {
                if (value != _isLogMessageWindow)
                {
                    _isLogMessageWindow = value;
                    The.SetValue("IsLogMessageWindow", value.ToString(), "DebugOptions");
                }
            }
        }

        /// <summary>
        /// Same text-writing pattern under DebugOptions, with the value name matching the property
        /// name exactly.
        /// </summary>
        public static bool IsLogTraceinXML
        {
            get
            {
                if(_isLogTraceinXML == null)
                    _isLogTraceinXML = The.GetBoolean("IsLogTraceinXML", false, "DebugOptions");
                // ReSharper disable PossibleInvalidOperationException
                return (bool)_isLogTraceinXML;
                // ReSharper restore PossibleInvalidOperationException
            }
            set
            {
                if (value != _isLogTraceinXML)
                {
                    _isLogTraceinXML = value;
                    The.SetValue("IsLogTraceinXML", value.ToString(), "DebugOptions");
                }
            }
        }

        /// <summary>
        /// Stored as SoftwareRenderOnly directly under the base key, using the single-argument
        /// GetBoolean.
        /// </summary>
        public static bool IsRenderingInSoftwareOnly
        {
            get
            {
                if(_isRenderingInSoftwareOnly == null)
                    _isRenderingInSoftwareOnly = The.GetBoolean("SoftwareRenderOnly");
                // ReSharper disable PossibleInvalidOperationException
                return (bool)_isRenderingInSoftwareOnly;
                // ReSharper restore PossibleInvalidOperationException
            }
            set
            {
                if (value != _isRenderingInSoftwareOnly)
                {
                    _isRenderingInSoftwareOnly = value;
                    The.SetValue("SoftwareRenderOnly", value.ToString());
                }
            }
        }
        
        /// <summary>
        /// Stored as SpeedTestOn under the base key, read and written in the same way as
        /// IsRenderingInSoftwareOnly.
        /// </summary>
        public static bool IsSpeedTestOn
        {
            get
            {
                if(_isSpeedTestOn == null)
                    _isSpeedTestOn = The.GetBoolean("SpeedTestOn");
                // ReSharper disable PossibleInvalidOperationException
                return (bool)_isSpeedTestOn;
                // ReSharper restore PossibleInvalidOperationException
            }
            set
            {
                if (value != _isSpeedTestOn)
                {
                    _isSpeedTestOn = value;
                    The.SetValue("SpeedTestOn", value.ToString());
                }
            }
        }

        /// <summary>
        /// Stored as IsSuppressSplashScreen under the base key, written back as text.
        /// </summary>
        public static bool IsSuppressingSplashScreen
        {
            get
            {
                if(_isSuppressingSplashScreen == null)
                    _isSuppressingSplashScreen = The.GetBoolean("IsSuppressSplashScreen");
                // ReSharper disable PossibleInvalidOperationException
                return (bool)_isSuppressingSplashScreen;
                // ReSharper restore PossibleInvalidOperationException
            }
            set
            {
                if (value != _isSuppressingSplashScreen)
                {
                    _isSuppressingSplashScreen = value;
                    The.SetValue("IsSuppressSplashScreen", value.ToString());
                }
            }
        }

        /// <summary>
        /// Port number stored under the base key, with fallback 3.
        /// </summary>
        public static int KnobComPort
        {
            get
            {
                if(_knobComPort == null)
                    _knobComPort = The.GetInteger("KnobComPort", 3);
                // ReSharper disable PossibleInvalidOperationException
                return (int)_knobComPort;
                // ReSharper restore PossibleInvalidOperationException
            }
            set
            {
                if (value != _knobComPort)
                {
                    _knobComPort = value;
                    The.SetValue("KnobComPort", value);
                }
            }
        }

        /// <summary>
        /// Stored as Language under the base key, with fallback en-US. LanguageResourcePath
        /// combines it with LanguageResourceFolder.
        /// </summary>
        public static string LanguageCode
        {
            get
            {
                if(string.IsNullOrEmpty(_languageCode))
                    _languageCode = The.GetString("Language", "en-US");
                return _languageCode;
            }
            set
            {
                if (value != _languageCode)
                {
                    _languageCode = value;
                    The.SetValue("Language", value);
                }
            }
        }

        /// <summary>
        /// Writes a string directly under the base key and does nothing when either argument is
        /// null or empty. No cache field is touched, so a property reading the same name keeps
        /// returning its cached value until its setter or Reset runs.
        /// </summary>
        public static void SetValueByKey(string keyName, string value)
        {
            if(!string.IsNullOrEmpty(keyName) && !string.IsNullOrEmpty(value))
                The.SetValue(keyName, value);
        }

        /// <summary>
        /// The fallback is the relative name Localization, which Directory.Exists resolves against
        /// the current working directory. A missing folder only prints a console alert, and the
        /// value is still cached and returned.
        /// </summary>
        public static string LanguageResourceFolder
        {
            get
            {
                if(string.IsNullOrEmpty(_languageResourceFolder))
                {
                    _languageResourceFolder = The.GetString("LanguageResourceFolder", "Localization", "DebugOptions");
                    if (!Directory.Exists(_languageResourceFolder))
                    {
                        Console.WriteLine("ALERT! in GVRegistry.LanguageResourceFolder, I see that Registry has "
                            + _languageResourceFolder + " but that folder does not seem to be there.");
                    }
                }
                return (_languageResourceFolder);
            }
            set
            {
                if (value != _languageResourceFolder)
                {
                    _languageResourceFolder = value;
                    The.SetValue("LanguageResourceFolder", value, "DebugOptions");
                }
            }
        }

        /// <summary>
        /// Joins folder and code with a forward slash and adds .xml. With both fallbacks this gives
        /// Localization/en-US.xml. Each read goes through the two cached getters.
        /// </summary>
        public static string LanguageResourcePath
        {
            get
            {
                return string.Format("{0}/{1}.xml", LanguageResourceFolder, LanguageCode);
            }
        }

        /// <summary>
        /// Stored under the base key, with fallback 100.
        /// </summary>
        public static int MaximumMessageCount
        {
            get
            {
                if(_maximumMessageCount == null)
                    _maximumMessageCount = The.GetInteger("MaximumMessageCount", 100);
                // ReSharper disable PossibleInvalidOperationException
                return (int)_maximumMessageCount;
                // ReSharper restore PossibleInvalidOperationException
            }
            set
            {
                if (value != _maximumMessageCount)
                {
                    _maximumMessageCount = value;
                    The.SetValue("MaximumMessageCount", value);
                }
            }
        }

        /// <summary>
        /// Reads through GetAndEnsureIsInteger rather than GetInteger, under the MouseProperties
        /// subkey, with fallback 500.
        /// </summary>
        public static int MouseDoubleClickSpeed
        {
            get
            {
                if (_mouseDoubleClickSpeed == null)
                    _mouseDoubleClickSpeed = The.GetAndEnsureIsInteger("DoubleClickSpeed", 500, "MouseProperties");
                // ReSharper disable PossibleInvalidOperationException
                return (int) _mouseDoubleClickSpeed;
                // ReSharper restore PossibleInvalidOperationException
            }
            set
            {
                if (value != _mouseDoubleClickSpeed)
                {
                    _mouseDoubleClickSpeed = value;
                    The.SetValue("DoubleClickSpeed", value, "MouseProperties");
                }
            }
        }

        /// <summary>
        /// Shares the PCUIp value with PCUIPAddress. The setter assigns both caches, so the two
        /// properties return the same address after either one is set.
        /// </summary>
        public static string PanelIPAddress
        {
            get
            {
                if(string.IsNullOrEmpty(_panelIPAddress))
                    _panelIPAddress = The.GetString("PCUIp", "127.0.0.1");
                return(_panelIPAddress);
            }
            set
            {
                if (value != _panelIPAddress)
                {
                    _panelIPAddress = _pcuIPAddress = value;
                    The.SetValue("PCUIp", value);
                }
            }
        }

        /// <summary>
        /// Fallback is null, so while PrimeIp is missing the getter returns null and asks the
        /// registry again on each read.
        /// </summary>
        public static string PrimeIPAddress
        {
            get
            {
                if(string.IsNullOrEmpty(_primeIp))
                    _primeIp = The.GetString("PrimeIp", null);
                return(_primeIp);
            }
            set
            {
                if (value != _primeIp)
                {
                    _primeIp = value;
                    The.SetValue("PrimeIp", value);
                }
            }
        }

        /// <summary>
        /// Stored in DebugOptions with fallback 1. It is read independently of
        /// PanelConfigUcppTransport, which has the same fallback.
        /// </summary>
        public static int PanelUcppTransport
        {
            get
            {
                if(_panelUcppTransport == null)
                    _panelUcppTransport = The.GetInteger("PanelUcppTransport", 1, "DebugOptions");
                // ReSharper disable PossibleInvalidOperationException
                return (int)_panelUcppTransport;
                // ReSharper restore PossibleInvalidOperationException
            }
            set
            {
                if (value != _panelUcppTransport)
                {
                    _panelUcppTransport = value;
                    The.SetValue("PanelUcppTransport", value, "DebugOptions");
                }
            }
        }

        /// <summary>
        /// Separate DebugOptions value with the same fallback of 1 as PanelUcppTransport.
        /// </summary>
        public static int PanelConfigUcppTransport
        {
            get
            {
                if(_panelConfigUcppTransport == null)
                    _panelConfigUcppTransport = The.GetInteger("PanelConfigUcppTransport", 1, "DebugOptions");
                // ReSharper disable PossibleInvalidOperationException
                return (int)_panelConfigUcppTransport;
                // ReSharper restore PossibleInvalidOperationException
            }
            set
            {
                if (value != _panelConfigUcppTransport)
                {
                    _panelConfigUcppTransport = value;
                    The.SetValue("PanelConfigUcppTransport", value, "DebugOptions");
                }
            }
        }

        /// <summary>
        /// Mirror of PanelIPAddress over the same PCUIp value. Setting it updates both caches.
        /// </summary>
        public static string PCUIPAddress
        {
            get
            {
                if(string.IsNullOrEmpty(_pcuIPAddress))
                _pcuIPAddress = The.GetString("PCUIp", "127.0.0.1");
                return(_pcuIPAddress);
            }
            set
            {
                if (value != _pcuIPAddress)
                {
                    _pcuIPAddress = _panelIPAddress = value;
                    The.SetValue("PCUIp", value);
                }
            }
        }

        /// <summary>
        /// Stored in DebugOptions with fallback 3.
        /// </summary>
        public static int RenderCacheCount
        {
            get
            {
                if(_renderCacheCount == null)
                    _renderCacheCount = The.GetInteger("RenderCacheCount", 3, "DebugOptions");
                // ReSharper disable PossibleInvalidOperationException
                return (int)_renderCacheCount;
                // ReSharper restore PossibleInvalidOperationException
            }
            set
            {
                if (value != _renderCacheCount)
                {
                    _renderCacheCount = value;
                    The.SetValue("RenderCacheCount", value, "DebugOptions");
                }
            }
        }

        /// <summary>
        /// Like InstalledPanelType, it maps stored tokens to in-memory names on first load. The
        /// fourth and fifth tokens in the switch both give the last name, and any unlisted token is
        /// cached as read.
        /// </summary>
        public static string SwitcherSystemType
        {
            get
            {
                if(string.IsNullOrEmpty(_switcherSystemType))
                {
                    _switcherSystemType = The.GetString("SystemType", "KAYENNE");
                    switch (_switcherSystemType)
                    {
                        case "KAYENNE":
                            _switcherSystemType = "KayenneSystem";
                            break;
                        case "KARRERA":
                            _switcherSystemType = "KarreraSystem";
                            break;
                        case "KAYENNE_KFRAME":
                            _switcherSystemType = "KayenneKFrame";
                            break;
                        case "KARRERA_KFRAME":
                        case "ELITE":
                            _switcherSystemType = "KarreraKFrame";
                            break;
                    }
                }
                return _switcherSystemType;
            }
            set
            {
                if (value != _switcherSystemType)
                {
                    _switcherSystemType = value;
                    // The cache keeps the name and the registry gets the token. This switch has no
                    // case that produces the fifth token read by the getter, so that token is
                    // never written from here.
                    switch (value)
                    {
                        case "KayenneSystem":
                            value = "KAYENNE";
                            break;
                        case "KarreraSystem":
                            value = "KARRERA";
                            break;
                        case "KayenneKFrame":
                            value = "KAYENNE_KFRAME";
                            break;
                        case "KarreraKFrame":
                            value = "KARRERA_KFRAME";
                            break;
                    }
                    The.SetValue("SystemType", value);
                }
            }
        }

        /// <summary>
        /// Same registry value as DiagnosticLogTimestamp, because subkey names ignore case. Its
        /// fallback is empty, so an unset value is requested again on every read.
        /// </summary>
        public static string TimeStampLog
        {
            get
            {
                if(string.IsNullOrEmpty(_timeStampLog))
                    _timeStampLog = The.GetString("TimeStamp", string.Empty, "TimeStampLog");
                return _timeStampLog;
            }
            set
            {
                if (value != _timeStampLog)
                {
                    _timeStampLog = value;
                    The.SetValue("TimeStamp", value, "TimeStampLog");

                }
            }
        }

        /// <summary>
        /// Read from and written to the Password value of the Summit subkey, and cached after the
        /// first read like the other strings.
        /// </summary>
        public static string VideoStorageServerAccessPassword
        {
            get
            {
                if(string.IsNullOrEmpty(_videoStorageServerAccessPassword))
                    _videoStorageServerAccessPassword = The.GetString("Password", "<video-server-password>", "Summit");
                return _videoStorageServerAccessPassword;
            }
            set
            {
                if (value != _videoStorageServerAccessPassword)
                {
                    _videoStorageServerAccessPassword = value;
                    The.SetValue("Password", value, "Summit");
                }
            }
        }

        /// <summary>
        /// UserName value of the Summit subkey, with fallback movie.
        /// </summary>
        public static string VideoStorageServerAccessUsername
        {
            get
            {
                if(string.IsNullOrEmpty(_videoStorageServerAccessUsername))
                    _videoStorageServerAccessUsername = The.GetString("UserName", "movie", "Summit");
                return _videoStorageServerAccessUsername;
            }
            set
            {
                if (value != _videoStorageServerAccessUsername)
                {
                    _videoStorageServerAccessUsername = value;
                    The.SetValue("UserName", value, "Summit");
                }
            }
        }

        // ************************* reset *************************
        // we have noted that we are not consistently updating the cached value variable when we are changing it,
        // so we're storing things in the registry and not using the cached values
        // we will work to strengthen this but for now we have an easy way if it is getting us into trouble

        public void Reset()
        {
            // Setting a cache to null makes its getter treat it as not loaded, so the next read
            // goes back to the registry. This is an instance method, so call it through The.
            _panelIPAddress = null;
            _localBackupPath = null;
            _diagnosticLogTimestamp = null;
            _fileAgeUnit = null;
            _installedPanelType = null;
            _languageResourceFolder = null;
            _languageCode = null;
            _pcuIPAddress = null;
            _frameIPAddress = null;
            _videoStorageServerAccessPassword = null;
            _videoStorageServerAccessUsername = null;

            // Nullable integer caches are cleared the same way, so the next read calls GetInteger
            // again.
            _knobComPort = null;
            _garbageTimerIntervalInMilliseconds = null;
            _renderCacheCount = null;
            _maximumMessageCount = null;

            // Boolean caches cleared here are re-read through GetBoolean on next access.
            _isAddingPidTid = null;
            _isForcingFullScreen = null;
            _isSuppressingSplashScreen = null;
            _isRenderingInSoftwareOnly = null;
            _isSpeedTestOn = null;

            // Long caches are cleared last. FileCountThreshold is re-read through GetInteger, the
            // other two through GetInt64.
            _fileSizeThreshold = null;
            _fileCountThreshold = null;
            _fileAgeThreshold = null;
        }

        // ************************* implementation *************************

        protected GvRegistry()
            : base()
        {
            IsSpecificToUser = true; // this defaults to false in the base

            EnsureBaseKeyPathExists(); // needs to be before any other use of this
            // Creates each subkey the properties use, so later reads and writes find them.
            // Registry key names ignore case, so Stillstore here and StillStore in the two nested
            // paths refer to one key.
            EnsureExists("Logging");
            EnsureExists("Summit");
            EnsureExists("TimeStampLog");
            EnsureExists("MouseProperties");
            EnsureExists("Stillstore");
            EnsureExists("DebugOptions");
            EnsureExists(@"StillStore\Scheduled Backup Settings");
            EnsureExists(@"StillStore\Local Backup Settings");
        }

        /// <summary>
        /// Static backing caches where null means not loaded. String caches also treat an empty
        /// string as not loaded, because of their IsNullOrEmpty checks. Nullable value caches keep
        /// any stored value once read, including 0 and false.
        /// </summary>
        private static string _applicationDesignFolder = null;
        private static string _localBackupPath;
        private static string _scheduledBackupPath;
        private static bool? _enableSchedule;
        private static int? _scheduledBackupHour;
        private static int? _scheduledBackupMin;
        private static string _scheduledBackupDays;
        private static int? _scheduledTimeType;
        private static int? _cplSourcePort;
        private static string _diagnosticLogTimestamp;
        private static long? _fileAgeThreshold;
        private static string _fileAgeUnit;
        private static string _fileNameTemplate;
        private static string _fileSizeUnit;
        private static string _fileLogLevelThreshold;
        private static long? _fileCountThreshold;
        private static long? _fileSizeThreshold;
        private static string _frameIPAddress;
        private static string _kspAppName;
        private static string _gvMenuPath;
        private static int? _garbageTimerIntervalInMilliseconds;
        /// <summary>
        /// Holds the panel name, not the stored token. The setter converts the name back to a token
        /// when writing.
        /// </summary>
        private static string _installedPanelType;
        private static bool? _isAddingPidTid;
        private static bool? _useCategoryAsLogLevel;
        private static bool? _isDisplayingKnobDebugInformation;
        private static bool? _isForcingFullScreen;
        private static bool? _isLogMessageWindow;
        private static bool? _isLogTraceinXML;
        private static bool? _isRenderingInSoftwareOnly;
        private static bool? _isSpeedTestOn;
        private static bool? _isSuppressingSplashScreen;
        private static int? _knobComPort;
        private static string _languageCode;
        private static string _languageResourceFolder;
        private static int? _maximumMessageCount;
        private static int? _mouseDoubleClickSpeed;
        /// <summary>
        /// Kept in step with _pcuIPAddress by both setters, since both read the PCUIp value.
        /// </summary>
        private static string _panelIPAddress;
        private static string _primeIp;
        private static int? _panelUcppTransport;
        private static int? _panelConfigUcppTransport;
        private static string _pcuIPAddress;
        private static int? _renderCacheCount;
        /// <summary>
        /// Holds the mapped system name, not the stored token. The getter and setter translate
        /// between the two.
        /// </summary>
        private static string _switcherSystemType;
        private static string _timeStampLog;
        private static string _videoStorageServerAccessPassword;
        private static string _videoStorageServerAccessUsername;



    }
}
