/*
 * Exposes the program's settings as static properties stored in the Windows registry through
 * RegisterManager.RegEntry. A few values come from elsewhere: the temp directory, the language
 * loader, screen metrics or a region config file. Many getters read the current-user hive first
 * and fall back to the local-machine hive when that read is null or empty. They then fall back to
 * a hard-coded default when the text is missing, unparsable or out of range. Each setter that
 * stores anything writes only to the current-user hive, so a user's choice shadows the
 * machine-wide value on the next read. Nothing is cached between calls, though Top and Left route
 * their result through the shared static fields m_Top and m_Left.
 */
using System;
using System.IO;
using System.Windows;

namespace PbCore
{
    /// <summary>
    /// This class provide environment values read from and written to the registry.
    /// </summary>
    public static class PBEnvironment
    {
        #region Number

        /// <summary>
        /// Text "0". TemplatePath uses it as a registry value name, and Show3DExitInfo's setter
        /// writes it as the stored form of false.
        /// </summary>
        private const string NUM_ZERO = "0";

        /// <summary>
        /// Text "1", written by Show3DExitInfo's setter as the stored form of true; the getter
        /// parses it back as the integer 1.
        /// </summary>
        private const string NUM_ONE = "1";

        #endregion

        #region Public Property

        /// <summary>
        /// Read from the per-user Common key, falling back to the machine-wide one when that is
        /// empty; EnvironmentValueConverter turns the text into the bool, including whatever it
        /// decides for empty text.
        /// </summary>
        public static bool OpeningMovie
        {
            get
            {
                string _key = string.Empty;

                _key = RegisterManager.RegEntry.GetKey(RegisterEntry.CurrentUserKey, @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Common", "OpeningMovie");

                // IsNullOrEmpty treats both a missing value and an empty string from GetKey as
                // "not set", so only a non-empty per-user value blocks the machine-wide fallback.
                if (string.IsNullOrEmpty(_key))
                    _key = RegisterManager.RegEntry.GetKey(RegisterEntry.LocalMachineKey, @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Common", "OpeningMovie");

                return EnvironmentValueConverter.OpeningMovieConvertFromString(_key);
            }

            set
            {
                bool _value = value;

                // The converter's opposite method produces the text form that the getter's
                // OpeningMovieConvertFromString will read back.
                string _key = EnvironmentValueConverter.ConvertToOpeningMovie(_value);

                // SetKey takes the value before the value name, the reverse order of GetKey's
                // trailing name argument; only the per-user value is written, so the machine-wide
                // default stays untouched.
                RegisterManager.RegEntry.SetKey(RegisterEntry.CurrentUserKey, @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Common", _key, "OpeningMovie");
            }
        }

        /// <summary>
        /// Machine-wide only, with no per-user override and no setter; MovieAspectConverter turns
        /// the raw text, which may be empty, into the returned string.
        /// </summary>
        public static string MovieAspect
        {
            get
            {
                string _key = RegisterManager.RegEntry.GetKey(RegisterEntry.LocalMachineKey, @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Movie\Settings", "Aspect");

                return MovieAspectConverter.ConvertFromString(_key);
            }
        }

        /// <summary>
        /// Plain machine-wide lookup with no fallback or validation, so callers get whatever GetKey
        /// returns for a missing value and must check it themselves.
        /// </summary>
        public static String VCExporterPath
        {
            get
            {
                string returnPath= RegisterManager.RegEntry.GetKey(RegisterEntry.LocalMachineKey, @"SOFTWARE\Sony Corporation\PELVOVAN VP Utilities", "ExporterPath");
                return returnPath;
            }
        }

        /// <summary>
        /// Same raw machine-wide lookup as the exporter path, but under a versioned subkey and the
        /// value name Version.
        /// </summary>
        public static String VCExporterVersion
        {
            get
            {
                string returnPath = RegisterManager.RegEntry.GetKey(RegisterEntry.LocalMachineKey, @"SOFTWARE\Sony Corporation\PELVOVAN VP Utilities\1.0", "Version");
                return returnPath;
            }
        }

        /// <summary>
        /// Raw machine-wide install path; no existence check is made on the returned folder.
        /// </summary>
        public static String TorontoPath
        {
            get
            {
                string returnPath = RegisterManager.RegEntry.GetKey(RegisterEntry.LocalMachineKey, @"SOFTWARE\Sony Corporation\Click to Disc Editor\1.0", "InstalledPath");
                return returnPath;
            }
        }

        /// <summary>
        /// Raw machine-wide version text from the same key as TorontoPath, returned without
        /// parsing.
        /// </summary>
        public static String TorontoVersion
        {
            get
            {
                string returnPath = RegisterManager.RegEntry.GetKey(RegisterEntry.LocalMachineKey, @"SOFTWARE\Sony Corporation\Click to Disc Editor\1.0", "Version");
                return returnPath;
            }
        }

        /// <summary>
        /// Raw machine-wide read of the AppName value; nothing checks that it names an existing
        /// file.
        /// </summary>
        public static String PELVOVANOriginalPath
        {
            get
            {
                string returnPath = RegisterManager.RegEntry.GetKey(RegisterEntry.LocalMachineKey, @"SOFTWARE\Sony Corporation\PELVOVAN Original Function Setting", "AppName");
                return returnPath;
            }
        }

        /// <summary>
        /// Reads the DllName value from the same key as PELVOVANOriginalPath, returned as stored.
        /// </summary>
        public static String PELVOVANOriginalDllPath
        {
            get
            {
                string returnPath = RegisterManager.RegEntry.GetKey(RegisterEntry.LocalMachineKey, @"SOFTWARE\Sony Corporation\PELVOVAN Original Function Setting", "DllName");
                return returnPath;
            }
        }

        /// <summary>
        /// Returns the user's temp directory; Path.GetTempPath returns it with a trailing
        /// separator, so a file name can be appended directly. VCIInputFilePath returns the same
        /// folder, so files written through both share one directory.
        /// </summary>
        public static String VCEOutTimelinePath
        {
            get
            {
                return System.IO.Path.GetTempPath();
            }
        }

        /// <summary>
        /// Same temp directory as VCEOutTimelinePath; callers need distinct file names to avoid
        /// overwriting each other.
        /// </summary>
        public static String VCIInputFilePath
        {
            get
            {
                return System.IO.Path.GetTempPath();
            }
        }

        /// <summary>
        /// Raw machine-wide lookup under the same key as VCExporterPath, reading ImporterPath
        /// instead.
        /// </summary>
        public static String VCImporterPath
        {
            get
            {
                string returnPath = RegisterManager.RegEntry.GetKey(RegisterEntry.LocalMachineKey, @"SOFTWARE\Sony Corporation\PELVOVAN VP Utilities", "ImporterPath");
                return returnPath;
            }
        }

        /// <summary>
        /// Raw machine-wide read of the SettingPanelPath value, with no fallback.
        /// </summary>
        public static string SamuraiAnalysisManagerPath
        {
            get
            {
                string _path = RegisterManager.RegEntry.GetKey(RegisterEntry.LocalMachineKey, @"SOFTWARE\Sony Corporation\VCM Manager Setting", "SettingPanelPath");
                return _path;
            }
        }

        /// <summary>
        /// Raw machine-wide read of the AppName value under a separate content-folder key, returned
        /// unchanged.
        /// </summary>
        public static string SamuraiAnalysisFolderPath
        {
            get
            {
                string _path = RegisterManager.RegEntry.GetKey(RegisterEntry.LocalMachineKey, @"SOFTWARE\Sony Corporation\PELVOVAN Content Folder Setting", "AppName");
                return _path;
            }
        }

        /// <summary>
        /// Per-user folder last chosen for music; no machine-wide value is consulted.
        /// </summary>
        public static string FilePathOfMusic
        {
            get
            {
                string _key = string.Empty;

                _key = RegisterManager.RegEntry.GetKey(RegisterEntry.CurrentUserKey, @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\File\Selected", "MusicFolder");

                // A missing value, or a stored folder absent from disk at the moment of the call,
                // falls back to the user's Music folder. That fallback path is returned without
                // its own existence check and can be empty.
                if (string.IsNullOrEmpty(_key) || !Directory.Exists(_key))
                    _key = Environment.GetFolderPath(Environment.SpecialFolder.MyMusic);

                return _key;
            }

            set
            {
                string _value = value;

                // Stored as given, with no existence check; the getter's Directory.Exists test is
                // what filters out stale paths.
                RegisterManager.RegEntry.SetKey(RegisterEntry.CurrentUserKey, @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\File\Selected", _value, "MusicFolder");
            }
        }

        /// <summary>
        /// Unlike FilePathOfMusic, only emptiness is checked, so a stored folder that has since
        /// been removed is still returned; empty text falls back to My Pictures.
        /// </summary>
        public static string FileFolder
        {
            get
            {
                string _key = string.Empty;

                _key = RegisterManager.RegEntry.GetKey(RegisterEntry.CurrentUserKey, @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\File\Selected", "FileFolder");

                if (string.IsNullOrEmpty(_key))
                    _key = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);

                return _key;
            }

            set
            {
                string _value = value;

                RegisterManager.RegEntry.SetKey(RegisterEntry.CurrentUserKey, @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\File\Selected", _value, "FileFolder");
            }
        }

        /// <summary>
        /// Three-level lookup: per-user value, then machine-wide value, then the user's Documents
        /// folder with a fixed subfolder name appended. Existence is not checked at any level, and
        /// the subfolder is not created here.
        /// </summary>
        public static string ProjectFolder
        {
            get
            {
                string _key = string.Empty;

                _key = RegisterManager.RegEntry.GetKey(RegisterEntry.CurrentUserKey, @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\File\Selected", "ProjectFolder");

                if (string.IsNullOrEmpty(_key))
                {
                    _key = RegisterManager.RegEntry.GetKey(RegisterEntry.LocalMachineKey, @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\File\Selected", "ProjectFolder");

                    if (string.IsNullOrEmpty(_key))
                    {
                        _key = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                        // The backslash is part of the literal, so the result is the Documents
                        // path, a separator, then the subfolder name.
                        _key += @"\VAIO Movie Creator";
                    }
                }

                return _key;
            }

            set
            {
                string _value = value;

                // Only the per-user value is written; the machine-wide value remains as the
                // second-level fallback for users who never set one.
                RegisterManager.RegEntry.SetKey(RegisterEntry.CurrentUserKey, @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\File\Selected", _value, "ProjectFolder");
            }
        }

        /// <summary>
        /// Reads Explorer's Shell Folders entry for pictures under the current user and returns it
        /// unchanged, with no fallback, unlike FileFolder and MaterialFolder which ask
        /// Environment.GetFolderPath.
        /// </summary>
        public static string MyPicturesFolder
        {
            get
            {
                string _key = string.Empty;

                _key = RegisterManager.RegEntry.GetKey(RegisterEntry.CurrentUserKey, @"Software\Microsoft\Windows\CurrentVersion\Explorer\Shell Folders", "My Pictures");

                return _key;
            }
        }

        /// <summary>
        /// Same Shell Folders lookup as MyPicturesFolder, for the music entry; an absent entry is
        /// returned as GetKey gives it.
        /// </summary>
        public static string MyMusicFolder
        {
            get
            {
                string _key = string.Empty;

                _key = RegisterManager.RegEntry.GetKey(RegisterEntry.CurrentUserKey, @"Software\Microsoft\Windows\CurrentVersion\Explorer\Shell Folders", "My Music");

                return _key;
            }
        }

        /// <summary>
        /// Three outcomes: no stored value gives My Pictures; a stored folder that exists is
        /// returned; a stored folder that no longer exists gives My Videos, or Documents when My
        /// Videos resolves to empty. "Never set" and "set but gone" therefore lead to different
        /// folders.
        /// </summary>
        public static string MaterialFolder
        {
            get 
            {                
                //Get information that the path of material folder is registered or not in the previous stage.
                string _key = string.Empty;

                _key = RegisterManager.RegEntry.GetKey(RegisterEntry.CurrentUserKey, @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Material", "MaterialFolder");

                //If the path is not registered, then show the user document folder's picture library path.
                if (string.IsNullOrEmpty(_key))
                {
                    // Returned at once, without an existence check on the My Pictures path itself.
                    _key = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);

                    return _key;
                }
                else if (!Directory.Exists(_key))
                {
                    //judge my video path empty or not
                    _key = Environment.GetFolderPath(Environment.SpecialFolder.MyVideos);
                    // GetFolderPath yields an empty string when the special folder does not exist
                    // on this machine, hence the second fallback to Documents.
                    if (string.IsNullOrEmpty(_key))
                    {
                        _key = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                    }
                }

                return _key;
            }

            set
            {
                string _value = value;

                // Per-user only; a path set here is validated only when read back.
                RegisterManager.RegEntry.SetKey(RegisterEntry.CurrentUserKey, @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Material", _value, "MaterialFolder");
            }
        }

        /// <summary>
        /// Per-user export folder under the After key. Missing or non-existent falls back to My
        /// Videos, then Documents. No machine-wide value is read.
        /// </summary>
        public static string MP4ExporteFolder
        {
            get
            {
                string _key = string.Empty;

                _key = RegisterManager.RegEntry.GetKey(RegisterEntry.CurrentUserKey, @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\After", "SimpleExportFolder");

                if (string.IsNullOrEmpty(_key) || !Directory.Exists(_key))
                {
                    _key = System.Environment.GetFolderPath(Environment.SpecialFolder.MyVideos);
                    if (string.IsNullOrEmpty(_key))
                    {
                        _key = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                    }
                }

                return _key;
            }

            set
            {
                string _value = value;

                RegisterManager.RegEntry.SetKey(RegisterEntry.CurrentUserKey, @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\After", _value, "SimpleExportFolder");
            }
        }

        /// <summary>
        /// Machine-wide registered path, passed through ShortFileNameConverter.GetFilePath before
        /// being returned. When nothing is registered, the running process's base directory is used
        /// instead, so the result is never taken from a per-user value.
        /// </summary>
        public static string ApplicationPath
        {
            get
            {
                //Get information that the path of application folder is registered or not in the previous stage.
                string _key = string.Empty;

                _key = RegisterManager.RegEntry.GetKey(RegisterEntry.LocalMachineKey, @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\App", "ApplicationPath");

                if (!string.IsNullOrEmpty(_key))
                {
                    // The converter runs only on non-empty input; the base-directory branch is
                    // returned as the runtime gives it.
                    _key = ShortFileNameConverter.GetFilePath(_key);  
                }
                else
                {
                    _key = System.AppDomain.CurrentDomain.BaseDirectory;
                }

                return _key;
            }
        }

        /// <summary>
        /// Machine-wide only; returns GetKey's result unchanged, so an unregistered path comes back
        /// as whatever GetKey yields for a missing value.
        /// </summary>
        public static string CategoryPath
        {
            get
            {
                //Get information that the path of category folder is registered or not in the previous stage.
                string _key = string.Empty;

                _key = RegisterManager.RegEntry.GetKey(RegisterEntry.LocalMachineKey, @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Common", "CategoryPath");

                return _key;
            }
        }

        public static string TemplatePath
        {
            get
            {
                //Get information that the path of template folder is registered or not in the previous stage.
                string _key = string.Empty;
                // The value name is the constant NUM_ZERO, so this reads the value named "0" under
                // the TemplatePath key.
                _key = RegisterManager.RegEntry.GetKey(RegisterEntry.LocalMachineKey, @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\TemplatePath", NUM_ZERO);

                return _key;
            }
        }

        /// <summary>
        /// pop up language 
        /// </summary>
        public static string Language
        {
            get
            {
                // Comes from PbResource.LanguageLoader rather than the registry, and there is no
                // setter here.
                return PbResource.LanguageLoader.GetLanguageName();
            }
        }

        /// <summary>
        /// Per-user then machine-wide text, turned into a ulong by
        /// AnimationExtendIntervalConverter, which also decides what empty text becomes.
        /// </summary>
        public static ulong AnimationExtendInterval
        {
            get
            {
                string _key = RegisterManager.RegEntry.GetKey(RegisterEntry.CurrentUserKey, @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Material", "VideoExpantionStep");

                if (string.IsNullOrEmpty(_key))
                    _key = RegisterManager.RegEntry.GetKey(RegisterEntry.LocalMachineKey, @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Material", "VideoExpantionStep");

                return AnimationExtendIntervalConverter.ConvertStringToUlong(_key);
            }

            set
            {
                ulong _value = value;

                // The same converter class formats the number for storage, and only the per-user
                // value is written.
                string _key = AnimationExtendIntervalConverter.ConvertUlongToString(_value);

                RegisterManager.RegEntry.SetKey(RegisterEntry.CurrentUserKey, @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Material", _key, "VideoExpantionStep");
            }
        }

        /// <summary>
        /// Per-user only, with 533 as both default and minimum. Example: stored "400" parses to 400
        /// and is raised to 533; "700" returns 700; "abc" returns 533.
        /// </summary>
        public static double MaterialTrayWidth
        {
            get
            {
                string _key = string.Empty;
                _key = RegisterManager.RegEntry.GetKey(RegisterEntry.CurrentUserKey, @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Common",
                    "MaterialTrayWidth");

                // Only the empty string is tested here; if GetKey returned null,
                // double.TryParse(null) fails and the else branch still yields 533.
                if (_key == string.Empty)
                    return 533;

                double _retval;
                if (double.TryParse(_key, out _retval))
                {
                    if (_retval < 533) _retval = 533;
                    return _retval;
                }
                else
                    return 533;
            }

            set
            {
                double _width = value;
                // Writes the double as given with no lower bound; the 533 minimum is applied only
                // when reading.
                RegisterManager.RegEntry.SetKey(RegisterEntry.CurrentUserKey,
                @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Common", _width, "MaterialTrayWidth");
            }
        }

        /// <summary>
        /// Per-user then machine-wide. A parsed value above 120 is replaced by 97 rather than
        /// capped at 120, and no lower bound is applied on read: "150" gives 97, "20" gives 20.
        /// </summary>
        public static double MovieDetailHeight
        {
            get
            {
                string _key = string.Empty;
                _key = RegisterManager.RegEntry.GetKey(RegisterEntry.CurrentUserKey, @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Material",
                    "MovieDetailHeight");

                if (string.IsNullOrEmpty(_key))
                    _key = RegisterManager.RegEntry.GetKey(RegisterEntry.LocalMachineKey, @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Material",
                    "MovieDetailHeight"); 

                // After the fallback, null text skips this test but still reaches the TryParse
                // failure branch, which also returns 97.
                if (_key == string.Empty)
                    return 97;

                double _retVal;
                if (double.TryParse(_key, out _retVal))
                {
                    if(_retVal > 120)
                        return 97;
                    return _retVal;
                }
                else
                    return 97;
            }

            set
            {
                // Normalises before writing: above 120 becomes 120, 28 to 120 is kept, and below
                // 28 becomes 97. Example: 150 stores 120, 60 stores 60, 10 stores 97. A value
                // written here never exceeds 120, so it never hits the getter's above-120
                // replacement.
                double _height = 0;
                if (value > 120)
                    _height = 120;
                else if (value >= 28)
                    _height = value;
                else
                    _height = 97;

                RegisterManager.RegEntry.SetKey(RegisterEntry.CurrentUserKey,
                @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Material", _height, "MovieDetailHeight");
            }
        }

        /// <summary>
        /// Read-only, from the Common key, although Width reads the MainWindow key with the same
        /// value name WindowXSize. The parsed double is returned with no range check.
        /// </summary>
        public static double MainWindowWidth
        {
            get
            {
                string _key = string.Empty;
                _key = RegisterManager.RegEntry.GetKey(RegisterEntry.CurrentUserKey,
                @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Common", "WindowXSize");

                if (_key == string.Empty)
                    return 992;

                double _retVal;
                if (Double.TryParse(_key, out _retVal))
                {
                    return _retVal;
                }
                else
                    return 922;
            }
        }

        /// <summary>
        /// Machine-wide limit with 500 for missing or unparsable text; a parsed value, even zero or
        /// negative, is returned unchecked.
        /// </summary>
        public static int MaterialMax
        {
            get
            {
                string _key = string.Empty;
                _key = RegisterManager.RegEntry.GetKey(RegisterEntry.LocalMachineKey,
                    @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Material", "MaterialMax");

                if (_key == string.Empty)
                    return 500;

                int _retVal;
                if (Int32.TryParse(_key, out _retVal))
                {
                    return _retVal;
                }
                else
                    return 500;
            }
        }

        /// <summary>
        /// Machine-wide limit with 1000 for missing or unparsable text, returned without a range
        /// check.
        /// </summary>
        public static int ThumbnailMax
        {
            get
            {
                string _key = string.Empty;
                _key = RegisterManager.RegEntry.GetKey(RegisterEntry.LocalMachineKey,
                    @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Material", "ThumbnailMax");

                if (_key == string.Empty)
                    return 1000;

                int _retVal;
                if (Int32.TryParse(_key, out _retVal))
                {
                    return _retVal;
                }
                else
                    return 1000;
            }
        }

        /// <summary>
        /// Machine-wide upper movie length, 600 when missing or unparsable; no relation to
        /// MovieLengthMin is enforced.
        /// </summary>
        public static int MovieLengthMax
        {
            get
            {
                string _key = string.Empty;
                _key = RegisterManager.RegEntry.GetKey(RegisterEntry.LocalMachineKey,
                    @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Movie\Settings", "LengthMax");

                if (_key == string.Empty)
                    return 600;

                int _retVal;
                if (Int32.TryParse(_key, out _retVal))
                {
                    return _retVal;
                }
                else
                    return 600;
            }
        }

        /// <summary>
        /// Machine-wide lower movie length, 10 when missing or unparsable.
        /// </summary>
        public static int MovieLengthMin
        {
            get
            {
                string _key = string.Empty;
                _key = RegisterManager.RegEntry.GetKey(RegisterEntry.LocalMachineKey,
                    @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Movie\Settings", "LengthMin");

                if (_key == string.Empty)
                    return 10;

                int _retVal;
                if (Int32.TryParse(_key, out _retVal))
                {
                    return _retVal;
                }
                else
                    return 10;
            }
        }

        /// <summary>
        /// Machine-wide default length, 180 when missing or unparsable. Nothing here checks that
        /// MovieLengthMin is at most MovieLengthDefault and that is at most MovieLengthMax; each
        /// getter reads independently.
        /// </summary>
        public static int MovieLengthDefault
        {
            get
            {
                string _key = string.Empty;
                _key = RegisterManager.RegEntry.GetKey(RegisterEntry.LocalMachineKey,
                    @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Movie\Settings", "LengthDefault");

                if (_key == string.Empty)
                    return 180;

                int _retVal;
                if (Int32.TryParse(_key, out _retVal))
                {
                    return _retVal;
                }
                else
                    return 180;
            }
        }

        /// <summary>
        /// Per-user then machine-wide, 1 for missing or unparsable text; parsed values are returned
        /// without a range check.
        /// </summary>
        public static int PreviewSize
        {
            get
            {
                string _key = string.Empty;
                _key = RegisterManager.RegEntry.GetKey(RegisterEntry.CurrentUserKey,
                    @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Movie\Preview", "Size");

                if (string.IsNullOrEmpty(_key))
                    _key = RegisterManager.RegEntry.GetKey(RegisterEntry.LocalMachineKey,
                    @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Movie\Preview", "Size");

                if (string.IsNullOrEmpty(_key))
                    return 1;

                int _retVal;
                if (Int32.TryParse(_key, out _retVal))
                {
                    return _retVal;
                }
                else
                    return 1;
            }
            set
            {
                // Stored as the int's decimal text, while many other int setters here pass the int
                // itself to SetKey.
                string _retVal = value.ToString();

                RegisterManager.RegEntry.SetKey(RegisterEntry.CurrentUserKey, @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Movie\Preview",
                    _retVal, "Size");
            }
        }

        /// <summary>
        /// Machine-wide base width. There is no empty check; TryParse fails on empty or null text,
        /// so 480 covers both missing and malformed values.
        /// </summary>
        public static double PreviewWidth
        {
            get
            {
                string _key = string.Empty;
                _key = RegisterManager.RegEntry.GetKey(RegisterEntry.LocalMachineKey,
                    @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Movie\Preview", "BaseWidth");

                double _retVal;
                if (double.TryParse(_key, out _retVal))
                {
                    return _retVal;
                }
                else
                    return 480;
            }
        }

        /// <summary>
        /// Machine-wide base height, 360 for missing or unparsable text, mirroring PreviewWidth.
        /// </summary>
        public static double PreviewHeight
        {
            get
            {
                string _key = string.Empty;
                _key = RegisterManager.RegEntry.GetKey(RegisterEntry.LocalMachineKey,
                    @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Movie\Preview", "BaseHeight");

                if (string.IsNullOrEmpty(_key))
                    return 360;

                double _retVal;
                if (double.TryParse(_key, out _retVal))
                {
                    return _retVal;
                }
                else
                    return 360;
            }
        }

        /// <summary>
        /// Fixed 320 regardless of the registry; PreviewWidth gives the configurable base width
        /// instead.
        /// </summary>
        public static double PreviewFixedWidth
        {
            get
            {
                return 320;
            }
        }

        /// <summary>
        /// Fixed 240, paired with PreviewFixedWidth for a 320 by 240 size.
        /// </summary>
        public static double PreviewFixedHeight
        {
            get
            {
                return 240;
            }
        }

        /// <summary>
        /// Raw per-user binary value read as an object and cast to byte[]; a value of another
        /// registry type would make the cast throw InvalidCastException. A missing value returns
        /// null.
        /// </summary>
        public static byte[] UserID
        {
            get
            {
                Object _numValue = null;

                _numValue = RegisterManager.RegEntry.GetKeyObjectVlaue(RegisterEntry.CurrentUserKey,
                @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Common", "UserID");

                if (_numValue != null)
                {
                    return ((byte[])_numValue);                    
                }
                return null;
            }

            set
            {
                // Null or zero-length arrays are ignored, so the stored ID can be set or replaced
                // here but not cleared.
                if (value != null && 0 < value.Length)
                {                    
                    RegisterManager.RegEntry.SetKey(RegisterEntry.CurrentUserKey,
                    @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Common", value, "UserID");
                }
            }
        }

        /// <summary>
        /// Per-user then machine-wide; any parsed integer is returned, and 0 is used for missing or
        /// unparsable text.
        /// </summary>
        public static int MaterialViewMode
        {
            get
            {
                string _key = string.Empty;
                _key = RegisterManager.RegEntry.GetKey(RegisterEntry.CurrentUserKey,
                    @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Material", "MaterialTrayList");

                if (string.IsNullOrEmpty(_key))
                    _key = RegisterManager.RegEntry.GetKey(RegisterEntry.LocalMachineKey,
                    @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Material", "MaterialTrayList");

                if (string.IsNullOrEmpty(_key))
                    return 0;

                int _retVal;
                if (Int32.TryParse(_key, out _retVal))
                {
                    return _retVal;
                }
                else
                    return 0;
            }

            set
            {
                int key = 0;
                // Only 0 and 1 pass; anything else is written as 0. Example: 1 stores 1, 2 stores
                // 0, -1 stores 0. The getter does not repeat this check, so an out-of-range value
                // placed in the registry by other means is returned as is.
                if (0 <= value && 1 >= value)
                    key = value;

                RegisterManager.RegEntry.SetKey(RegisterEntry.CurrentUserKey,
                @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Material", key, "MaterialTrayList");
            }
        }

        /// <summary>
        /// Same shape as MaterialViewMode but under the TemplateViewList value: the getter returns
        /// any parsed integer, and the setter stores only 0 or 1.
        /// </summary>
        public static int TemplateViewMode
        {
            get
            {
                string _key = string.Empty;
                _key = RegisterManager.RegEntry.GetKey(RegisterEntry.CurrentUserKey,
                    @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Material", "TemplateViewList");

                if (string.IsNullOrEmpty(_key))
                    _key = RegisterManager.RegEntry.GetKey(RegisterEntry.LocalMachineKey,
                    @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Material", "TemplateViewList");

                if (string.IsNullOrEmpty(_key))
                    return 0;

                int _retVal;
                if (Int32.TryParse(_key, out _retVal))
                {
                    return _retVal;
                }

                return 0;
            }

            set
            {
                int _key = 0;
                if (0 <= value && 1 >= value)
                    _key = value;

                RegisterManager.RegEntry.SetKey(RegisterEntry.CurrentUserKey,
                @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Material", _key, "TemplateViewList");
            }
        }

        /// <summary>
        /// Boolean stored as an integer: any parsed value above zero is true. Example: "1" and "5"
        /// give true; "0", "-1" and "yes" give false, as does a value missing from both hives.
        /// </summary>
        public static bool SearchAreaShow
        {
            get
            {
                string _key = string.Empty;
                _key = RegisterManager.RegEntry.GetKey(RegisterEntry.CurrentUserKey,
                    @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Material", "SearchAreaExpand");

                if (string.IsNullOrEmpty(_key))
                    _key = RegisterManager.RegEntry.GetKey(RegisterEntry.LocalMachineKey,
                    @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Material", "SearchAreaExpand");

                if  (string.IsNullOrEmpty(_key))
                    return false;

                int _retVal;
                return Int32.TryParse(_key, out _retVal) && 0 < _retVal;
            }

            set
            {
                int _key = 0;
                // The setter produces only 1 or 0, which the getter reads back unchanged.
                if (value)
                    _key = 1;

                RegisterManager.RegEntry.SetKey(RegisterEntry.CurrentUserKey,
                @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Material", _key, "SearchAreaExpand");
            }
        }

        /// <summary>
        /// Same integer-as-bool rule and hive order as SearchAreaShow, for the TitleSettingExpand
        /// value.
        /// </summary>
        public static bool TitleSettingShow
        {
            get
            {
                string _key = string.Empty;
                _key = RegisterManager.RegEntry.GetKey(RegisterEntry.CurrentUserKey,
                    @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Material", "TitleSettingExpand");

                if (string.IsNullOrEmpty(_key))
                    _key = RegisterManager.RegEntry.GetKey(RegisterEntry.LocalMachineKey,
                    @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Material", "TitleSettingExpand");

                if (string.IsNullOrEmpty(_key))
                    return false;

                int _retVal;
                return Int32.TryParse(_key, out _retVal) && 0 < _retVal;
            }

            set
            {
                int _key = 0;
                if (value)
                    _key = 1;

                RegisterManager.RegEntry.SetKey(RegisterEntry.CurrentUserKey,
                @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Material", _key, "TitleSettingExpand");
            }
        }

        /// <summary>
        /// Same integer-as-bool rule, but per-user only, with no machine-wide fallback, so an
        /// installer-set machine value is never seen here.
        /// </summary>
        public static bool MusicFileAutoPlay
        {
            get
            {
                string _key = string.Empty;
                _key = RegisterManager.RegEntry.GetKey(RegisterEntry.CurrentUserKey,
                    @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Window\Dlg\MusicFile", "AutoPlay");

                if (string.IsNullOrEmpty(_key))
                    return false;

                int _retVal;
                return Int32.TryParse(_key, out _retVal) && 0 < _retVal;
            }

            set
            {
                int _key = 0;
                if (value)
                    _key = 1;

                RegisterManager.RegEntry.SetKey(RegisterEntry.CurrentUserKey,
                    @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Window\Dlg\MusicFile", _key, "AutoPlay");
            }
        }

        /// <summary>
        /// Integer-as-bool under the MusicFile dialog key; unlike AutoPlay, this one does fall back
        /// to the machine-wide value.
        /// </summary>
        public static bool MusicFileChorusPlay
        {
            get
            {
                string _key = string.Empty;
                _key = RegisterManager.RegEntry.GetKey(RegisterEntry.CurrentUserKey,
                    @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Window\Dlg\MusicFile", "ChorusPlay");

                if (string.IsNullOrEmpty(_key))
                    _key = RegisterManager.RegEntry.GetKey(RegisterEntry.LocalMachineKey,
                    @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Window\Dlg\MusicFile", "ChorusPlay");

                if (string.IsNullOrEmpty(_key))
                    return false;

                int _retVal;
                return Int32.TryParse(_key, out _retVal) && 0 < _retVal;
            }

            set
            {
                int _key = 0;
                if (value)
                    _key = 1;

                RegisterManager.RegEntry.SetKey(RegisterEntry.CurrentUserKey,
                    @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Window\Dlg\MusicFile", _key, "ChorusPlay");
            }
        }

        /// <summary>
        /// Valid range 0 to 2, enforced on both read and write; anything outside, unparsable or
        /// missing reads as 0 and is written as 0. Example: 2 round-trips, 3 becomes 0.
        /// </summary>
        public static int SceneUsePosition
        {
            get
            {
                string _key = string.Empty;
                _key = RegisterManager.RegEntry.GetKey(RegisterEntry.CurrentUserKey,
                    @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Story", "SceneUsePosition");

                if (string.IsNullOrEmpty(_key))
                    _key = RegisterManager.RegEntry.GetKey(RegisterEntry.LocalMachineKey,
                    @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Story", "SceneUsePosition");

                if (string.IsNullOrEmpty(_key))
                    return 0;

                int _retVal;
                if (Int32.TryParse(_key, out _retVal) && 0 <= _retVal && 2 >= _retVal)
                {
                    return _retVal;
                }

                return 0;
            }

            set
            {
                int _key = 0;
                if (0 <= value && 2 >= value)
                    _key = value;

                RegisterManager.RegEntry.SetKey(RegisterEntry.CurrentUserKey,
                @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Story", _key, "SceneUsePosition");
            }
        }

        /// <summary>
        /// Integer-as-bool for the Adjust dialog's thumbnail area, per-user then machine-wide,
        /// false when missing in both.
        /// </summary>
        public static bool SceneThumbnailAreaExpand
        {
            get
            {
                string _key = string.Empty;
                _key = RegisterManager.RegEntry.GetKey(RegisterEntry.CurrentUserKey,
                    @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Window\Dlg\Adjust", "ThumbnailAreaExpand");

                if (string.IsNullOrEmpty(_key))
                    _key = RegisterManager.RegEntry.GetKey(RegisterEntry.LocalMachineKey,
                    @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Window\Dlg\Adjust", "ThumbnailAreaExpand");

                if (string.IsNullOrEmpty(_key))
                    return false;

                int _retVal;
                return Int32.TryParse(_key, out _retVal) && 0 < _retVal;
            }

            set
            {
                int _key = 0;
                if (value)
                    _key = 1;

                RegisterManager.RegEntry.SetKey(RegisterEntry.CurrentUserKey,
                    @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Window\Dlg\Adjust", _key, "ThumbnailAreaExpand");
            }
        }

        /// <summary>
        /// Same rule for PlaySelectedSpanOnly: a parsed value above zero is true, everything else
        /// false.
        /// </summary>
        public static bool SceneOnlyPlaySelected
        {
            get
            {
                string _key = string.Empty;
                _key = RegisterManager.RegEntry.GetKey(RegisterEntry.CurrentUserKey,
                    @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Window\Dlg\Adjust", "PlaySelectedSpanOnly");

                if (string.IsNullOrEmpty(_key))
                    _key = RegisterManager.RegEntry.GetKey(RegisterEntry.LocalMachineKey,
                    @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Window\Dlg\Adjust", "PlaySelectedSpanOnly");

                if (string.IsNullOrEmpty(_key))
                    return false;

                int _retVal;
                return Int32.TryParse(_key, out _retVal) && 0 < _retVal;
            }

            set
            {
                int _key = 0;
                if (value)
                    _key = 1;

                RegisterManager.RegEntry.SetKey(RegisterEntry.CurrentUserKey,
                    @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Window\Dlg\Adjust", _key, "PlaySelectedSpanOnly");
            }
        }

        /// <summary>
        /// Integer-as-bool under the Story key; the setter writes 1 or 0.
        /// </summary>
        public static bool SceneMetadataAreaExpand
        {
            get
            {
                string _key = string.Empty;
                _key = RegisterManager.RegEntry.GetKey(RegisterEntry.CurrentUserKey,
                    @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Story", "SceneMetadataAreaExpand");

                if (string.IsNullOrEmpty(_key))
                    _key = RegisterManager.RegEntry.GetKey(RegisterEntry.LocalMachineKey,
                    @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Story", "SceneMetadataAreaExpand");

                if (string.IsNullOrEmpty(_key))
                    return false;

                int _retVal;
                return Int32.TryParse(_key, out _retVal) && 0 < _retVal;
            }

            set
            {
                int _key = 0;
                if (value)
                    _key = 1;

                RegisterManager.RegEntry.SetKey(RegisterEntry.CurrentUserKey,
                @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Story", _key, "SceneMetadataAreaExpand");
            }
        }

        /// <summary>
        /// Integer-as-bool under the Story key for the face metadata value, with the usual per-user
        /// then machine-wide order.
        /// </summary>
        public static bool SceneMetadataFace
        {
            get
            {
                string _key = string.Empty;
                _key = RegisterManager.RegEntry.GetKey(RegisterEntry.CurrentUserKey,
                    @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Story", "SceneMetadataFace");

                if (string.IsNullOrEmpty(_key))
                    _key = RegisterManager.RegEntry.GetKey(RegisterEntry.LocalMachineKey,
                    @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Story", "SceneMetadataFace");

                if (string.IsNullOrEmpty(_key))
                    return false;

                int _retVal;
                return Int32.TryParse(_key, out _retVal) && 0 < _retVal;
            }

            set
            {
                int _key = 0;
                if (value)
                    _key = 1;

                RegisterManager.RegEntry.SetKey(RegisterEntry.CurrentUserKey,
                @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Story", _key, "SceneMetadataFace");
            }
        }

        /// <summary>
        /// Same rule for the voice metadata value under the Story key.
        /// </summary>
        public static bool SceneMetadataVoice
        {
            get
            {
                string _key = string.Empty;
                _key = RegisterManager.RegEntry.GetKey(RegisterEntry.CurrentUserKey,
                    @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Story", "SceneMetadataVoice");

                if (string.IsNullOrEmpty(_key))
                    _key = RegisterManager.RegEntry.GetKey(RegisterEntry.LocalMachineKey,
                    @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Story", "SceneMetadataVoice");

                if (string.IsNullOrEmpty(_key))
                    return false;

                int _retVal;
                return Int32.TryParse(_key, out _retVal) && 0 < _retVal;
            }

            set
            {
                int _key = 0;
                if (value)
                    _key = 1;

                RegisterManager.RegEntry.SetKey(RegisterEntry.CurrentUserKey,
                @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Story", _key, "SceneMetadataVoice");
            }
        }

        /// <summary>
        /// Integer-as-bool for the comment settings area, per-user then machine-wide, false by
        /// default.
        /// </summary>
        public static bool CommentSettingExpand
        {
            get
            {
                string _key = string.Empty;
                _key = RegisterManager.RegEntry.GetKey(RegisterEntry.CurrentUserKey,
                    @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Story", "CommentSettingExpand");

                if (string.IsNullOrEmpty(_key))
                    _key = RegisterManager.RegEntry.GetKey(RegisterEntry.LocalMachineKey,
                    @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Story", "CommentSettingExpand");

                if (string.IsNullOrEmpty(_key))
                    return false;

                int _retVal;
                return Int32.TryParse(_key, out _retVal) && 0 < _retVal;
            }

            set
            {
                int _key = 0;
                if (value)
                    _key = 1;

                RegisterManager.RegEntry.SetKey(RegisterEntry.CurrentUserKey,
                @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Story", _key, "CommentSettingExpand");
            }
        }

        /// <summary>
        /// Non-negative integer, per-user then machine-wide; negative or unparsable values read as
        /// 0.
        /// </summary>
        public static int HiddenMessage
        {
            get
            {
                string _key = string.Empty;
                _key = RegisterManager.RegEntry.GetKey(RegisterEntry.CurrentUserKey,
                    @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Common", "HiddenMessage");

                if (string.IsNullOrEmpty(_key))
                    _key = RegisterManager.RegEntry.GetKey(RegisterEntry.LocalMachineKey,
                    @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Common", "HiddenMessage");

                if (string.IsNullOrEmpty(_key))
                    return 0;

                int _retVal;
                if (Int32.TryParse(_key, out _retVal))
                {
                    if (0 <= _retVal)
                        return _retVal;
                    else return 0;
                }

                return 0;
            }

            set
            {
                int _key = 0;
                // Only positive values are kept, so 0 and any negative both store 0, which the
                // getter reads as 0 either way.
                if (0 < value)
                    _key = value;

                RegisterManager.RegEntry.SetKey(RegisterEntry.CurrentUserKey,
                @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Common", _key, "HiddenMessage");
            }
        }

        /// <summary>
        /// Per-user only. The getter returns any parsed integer, negatives included, while the
        /// setter stores 0 for any value not above zero, so writing -5 reads back as 0.
        /// </summary>
        public static int Brightness
        {
            get
            {
                string _key = string.Empty;
                _key = RegisterManager.RegEntry.GetKey(RegisterEntry.CurrentUserKey,
                    @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Common", "Brightness");

                if (string.IsNullOrEmpty(_key))
                    return 0;

                int _retVal;
                if (Int32.TryParse(_key, out _retVal))
                {
                    return _retVal;
                }

                return 0;
            }

            set
            {
                int _key = 0;
                if (0 < value)
                    _key = value;

                RegisterManager.RegEntry.SetKey(RegisterEntry.CurrentUserKey,
                @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Common", _key, "Brightness");
            }
        }

        /// <summary>
        /// Non-negative channel index, per-user then machine-wide; negatives and unparsable text
        /// read as 0, and the setter stores 0 for anything not above zero.
        /// </summary>
        public static int MusicFileSelectedChannel
        {
            get
            {
                string _key = string.Empty;
                _key = RegisterManager.RegEntry.GetKey(RegisterEntry.CurrentUserKey,
                    @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Window\Dlg\MusicFile", "SelectedChannel");

                if (string.IsNullOrEmpty(_key))
                    _key = RegisterManager.RegEntry.GetKey(RegisterEntry.LocalMachineKey,
                    @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Window\Dlg\MusicFile", "SelectedChannel");

                if (string.IsNullOrEmpty(_key))
                    return 0;

                int _retVal;
                if (Int32.TryParse(_key, out _retVal))
                {
                    if (0 <= _retVal)
                        return _retVal;
                    else return 0;
                }

                return 0;
            }

            set
            {
                int _key = 0;
                if (0 < value)
                    _key = value;

                RegisterManager.RegEntry.SetKey(RegisterEntry.CurrentUserKey,
                @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Window\Dlg\MusicFile", _key, "SelectedChannel");
            }
        }

        /// <summary>
        /// Same rules as MusicFileSelectedChannel for the SelectedMode value.
        /// </summary>
        public static int MusicFileSelectedMode
        {
            get
            {
                string _key = string.Empty;
                _key = RegisterManager.RegEntry.GetKey(RegisterEntry.CurrentUserKey,
                    @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Window\Dlg\MusicFile", "SelectedMode");

                if (string.IsNullOrEmpty(_key))
                    _key = RegisterManager.RegEntry.GetKey(RegisterEntry.LocalMachineKey,
                    @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Window\Dlg\MusicFile", "SelectedMode");

                if (string.IsNullOrEmpty(_key))
                    return 0;

                int _retVal;
                if (Int32.TryParse(_key, out _retVal))
                {
                    if (0 <= _retVal)
                        return _retVal;
                    else return 0;
                }

                return 0;
            }

            set
            {
                int _key = 0;
                if (0 < value)
                    _key = value;

                RegisterManager.RegEntry.SetKey(RegisterEntry.CurrentUserKey,
               @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Window\Dlg\MusicFile", _key, "SelectedMode");
            }
        }

        /// <summary>
        /// Machine-wide flag: a parsed integer above zero is true, and missing, zero, negative or
        /// unparsable text is false.
        /// </summary>
        public static bool InstallAtrac
        {
            get
            {
                string _key = string.Empty;
                _key = RegisterManager.RegEntry.GetKey(RegisterEntry.LocalMachineKey,
                    @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\App", "InstalledATRAC");

                if (string.IsNullOrEmpty(_key))
                    return false;

                int _retVal;
                if (Int32.TryParse(_key, out _retVal))
                {
                    if (0 < _retVal)
                        return true;
                    else
                        return false;
                }

                return false;
            }

            set
            {
            }
        }

        /// <summary>
        /// Zoom level limited to 0 through 10 inclusive with 5 as default. Out-of-range values are
        /// replaced by 5, not clamped, on both read and write. Example: 7.5 round-trips; 12 reads
        /// or stores as 5.
        /// </summary>
        public static double MaterialTrayZoom
        {
            get
            {
                string _key = string.Empty;
                _key = RegisterManager.RegEntry.GetKey(RegisterEntry.CurrentUserKey,
                    @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Material", "MaterialTrayZoom");

                if (string.IsNullOrEmpty(_key))
                    _key = RegisterManager.RegEntry.GetKey(RegisterEntry.LocalMachineKey,
                    @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Material", "MaterialTrayZoom");

                if (string.IsNullOrEmpty(_key))
                    return 5;

                double _retVal;
                if (double.TryParse(_key, out _retVal) && 0 <= _retVal && 10 >= _retVal)
                {
                    return _retVal;
                }

                return 5;
            }

            set
            {
                double _key = 5;
                if (0 <= value && 10 >= value)
                    _key = value;

                RegisterManager.RegEntry.SetKey(RegisterEntry.CurrentUserKey,
                @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Material", _key, "MaterialTrayZoom");
            }
        }

        /// <summary>
        /// Same 0 to 10 range and default 5 as MaterialTrayZoom, stored under the TemplateViewZoom
        /// value.
        /// </summary>
        public static double TemplateTrayZoom
        {
            get
            {
                string _key = string.Empty;
                _key = RegisterManager.RegEntry.GetKey(RegisterEntry.CurrentUserKey,
                    @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Material", "TemplateViewZoom");

                if (string.IsNullOrEmpty(_key))
                    _key = RegisterManager.RegEntry.GetKey(RegisterEntry.LocalMachineKey,
                    @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Material", "TemplateViewZoom");

                if (string.IsNullOrEmpty(_key))
                    return 5;

                double _retVal;
                if (double.TryParse(_key, out _retVal) && 0 <= _retVal && 10 >= _retVal)
                {
                    return _retVal;
                }

                return 5;
            }

            set
            {
                double _key = 5;
                if (0 <= value && 10 >= value)
                    _key = value;

                RegisterManager.RegEntry.SetKey(RegisterEntry.CurrentUserKey,
                @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Material", _key, "TemplateViewZoom");
            }
        }

        /// <summary>
        /// Per-user only. Missing text reads as 3, unparsable text as 1, and any parsed integer is
        /// returned without a range check.
        /// </summary>
        public static int PreviewQuality
        {
            get
            {
                string _key = string.Empty;
                _key = RegisterManager.RegEntry.GetKey(RegisterEntry.CurrentUserKey,
                    @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Movie\Preview", "Quality");

                if (string.IsNullOrEmpty(_key))
                    return 3;

                int _retVal;
                if (!Int32.TryParse(_key, out _retVal))
                    return 1;

                return _retVal;
            }

            set
            {
                int _key = 0;
                // Only 1 and 2 are written as given; every other value is written as 0.
                if (1 == value)
                    _key = value;
                else if (2 == value)
                    _key = value;

                RegisterManager.RegEntry.SetKey(RegisterEntry.CurrentUserKey,
                @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Movie\Preview", _key, "Quality");
            }
        }

        /// <summary>
        /// Machine-wide value limited to 0 through 100; missing, unparsable or out-of-range text
        /// reads as 80.
        /// </summary>
        public static int FilterFailureThreshold
        {
            get
            {
                string _key = string.Empty;
                _key = RegisterManager.RegEntry.GetKey(RegisterEntry.LocalMachineKey,
                    @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Material", "FilterFailureThreshold");

                if (string.IsNullOrEmpty(_key))
                    return 80;

                int _retVal;
                if (Int32.TryParse(_key, out _retVal))
                {
                    if (0 <= _retVal && 100 >= _retVal)
                        return _retVal;

                    return 80;
                }

                return 80;
            }

            set
            {
            }
        }

        /// <summary>
        /// Export subkey paths here end with a backslash, unlike most other paths, and GetKey
        /// receives them unchanged. Values 0 to 2 are accepted on read, and anything else reads as
        /// 0.
        /// </summary>
        public static int OutPutTo
        {
            get
            {
                string _key = string.Empty;
                _key = RegisterManager.RegEntry.GetKey(RegisterEntry.CurrentUserKey,
                    @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Export\File\", "OutputTo");

                if (string.IsNullOrEmpty(_key))
                    _key = RegisterManager.RegEntry.GetKey(RegisterEntry.LocalMachineKey,
                     @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Export\File\", "OutputTo");

                if (string.IsNullOrEmpty(_key))
                    return 0;

                int _retVal;
                if (Int32.TryParse(_key, out _retVal))
                {
                    if (0 <= _retVal && 2 >= _retVal)
                        return _retVal;

                    return 0;
                }

                return 0;
            }

            set
            {
                int _key = 0;
                // Only 1 and 2 pass the test; 0 and any invalid value both store 0, so the stored
                // value stays within the getter's 0 to 2 range.
                if (0 < value && 2 >= value)                
                    _key = value;

                RegisterManager.RegEntry.SetKey(RegisterEntry.CurrentUserKey,
                @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Export\File\", _key, "OutputTo");
            }
        }

        /// <summary>
        /// Range 0 to 2 checked on both read and write, with 0 for anything else, per-user then
        /// machine-wide.
        /// </summary>
        public static int UseFor
        {
            get
            {
                string _key = string.Empty;
                _key = RegisterManager.RegEntry.GetKey(RegisterEntry.CurrentUserKey,
                    @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Export\File\", "UseFor");

                if (string.IsNullOrEmpty(_key))
                _key = RegisterManager.RegEntry.GetKey(RegisterEntry.LocalMachineKey,
                     @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Export\File\", "UseFor");

                if (string.IsNullOrEmpty(_key))
                    return 0;

                int _retVal;
                if (Int32.TryParse(_key, out _retVal))
                {
                    if (0 <= _retVal && 2 >= _retVal)
                        return _retVal;

                    return 0;
                }

                return 0;
            }

            set
            {
                int _key = 0;
                if (0 <= value && 2 >= value)                
                    _key = value;

                RegisterManager.RegEntry.SetKey(RegisterEntry.CurrentUserKey,
                @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Export\File\", _key, "UseFor");
            }
        }

        /// <summary>
        /// Per-user folder checked for existence, then the machine-wide one with the same check,
        /// then My Videos and finally Documents. Example: a per-user path on a removed drive falls
        /// through to the machine-wide value if that folder exists.
        /// </summary>
        public static string ExporteFolder
        {
            get
            {
                string _key = string.Empty;
                _key = RegisterManager.RegEntry.GetKey(RegisterEntry.CurrentUserKey, @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\File\Selected", "ExportFolder");

                if (string.IsNullOrEmpty(_key) || !Directory.Exists(_key))
                {
                    _key = RegisterManager.RegEntry.GetKey(RegisterEntry.LocalMachineKey, @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\File\Selected", "ExportFolder");
                    if (string.IsNullOrEmpty(_key) || !Directory.Exists(_key))
                    {
                        _key = Environment.GetFolderPath(Environment.SpecialFolder.MyVideos);
                        if (string.IsNullOrEmpty(_key))
                        {
                            _key = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                        }
                    }
                }                

                return _key;
            }

            set
            {
                // Stored per-user without an existence check; the getter re-validates on each
                // read.
                string _value = value;

                RegisterManager.RegEntry.SetKey(RegisterEntry.CurrentUserKey, @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\File\Selected", _value, "ExportFolder");
            }
        }

        /// <summary>
        /// Only 0 is accepted on read and write, so the getter returns 0 in every case and the
        /// setter stores 0 for any input.
        /// </summary>
        public static int SDType
        {
            get
            {
                string _key = string.Empty;
                _key = RegisterManager.RegEntry.GetKey(RegisterEntry.CurrentUserKey,
                    @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Export\File\", "SDType");

                if (string.IsNullOrEmpty(_key))
                    _key = RegisterManager.RegEntry.GetKey(RegisterEntry.LocalMachineKey,
                     @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Export\File\", "SDType");

                if (string.IsNullOrEmpty(_key))
                    return 0;

                int _retVal;
                if (Int32.TryParse(_key, out _retVal))
                {
                    if (0 == _retVal)
                        return _retVal;

                    return 0;
                }

                return 0;
            }

            set
            {
                int _key = 0;
                if (0 == value)
                    _key = value;

                RegisterManager.RegEntry.SetKey(RegisterEntry.CurrentUserKey,
                @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Export\File\", _key, "SDType");
            }
        }

        /// <summary>
        /// Range 0 to 2 on both sides, with 0 for missing, unparsable or out-of-range values.
        /// </summary>
        public static int MPEG2Quality
        {
            get
            {
                string _key = string.Empty;
                _key = RegisterManager.RegEntry.GetKey(RegisterEntry.CurrentUserKey,
                    @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Export\File\", "MPEG2Quality");

                if (string.IsNullOrEmpty(_key))
                    _key = RegisterManager.RegEntry.GetKey(RegisterEntry.LocalMachineKey,
                     @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Export\File\", "MPEG2Quality");

                if (string.IsNullOrEmpty(_key))
                    return 0;

                int _retVal;
                if (Int32.TryParse(_key, out _retVal))
                {
                    if (0 <= _retVal && 2 >= _retVal)
                        return _retVal;

                    return 0;
                }

                return 0;
            }

            set
            {
                int _key = 0;
                if (0 <= value && 2 >= value)                
                    _key = value;

                RegisterManager.RegEntry.SetKey(RegisterEntry.CurrentUserKey,
                @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Export\File\", _key, "MPEG2Quality");
            }
        }

        /// <summary>
        /// The getter accepts 0, 1 or 2 and uses 1 for missing, unparsable or other values,
        /// per-user then machine-wide.
        /// </summary>
        public static int HDType
        {
            get
            {
                string _key = string.Empty;
                _key = RegisterManager.RegEntry.GetKey(RegisterEntry.CurrentUserKey,
                    @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Export\File\", "HDType");

                if (string.IsNullOrEmpty(_key))
                    _key = RegisterManager.RegEntry.GetKey(RegisterEntry.LocalMachineKey,
                     @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Export\File\", "HDType");

                if (string.IsNullOrEmpty(_key))
                    return 1;

                int _retVal;
                if (Int32.TryParse(_key, out _retVal))
                {
                    if (0 == _retVal || 1 == _retVal || 2 == _retVal)
                        return _retVal;

                    return 1;
                }

                return 1;
            }

            set
            {
                // The setter keeps 0, 1 or 2 and writes 2 for any other input.
                int _key = 2;
                if (0 == value || 1 == value || 2 == value)
                        _key = value;

                RegisterManager.RegEntry.SetKey(RegisterEntry.CurrentUserKey,
                @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Export\File\", _key, "HDType");
            }
        }

        /// <summary>
        /// Range 0 to 2 on both read and write, defaulting to 0.
        /// </summary>
        public static int AVCHDQuality
        {
            get
            {
                string _key = string.Empty;
                _key = RegisterManager.RegEntry.GetKey(RegisterEntry.CurrentUserKey,
                    @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Export\File\", "AVCHDQuality");

                if (string.IsNullOrEmpty(_key))
                    _key = RegisterManager.RegEntry.GetKey(RegisterEntry.LocalMachineKey,
                     @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Export\File\", "AVCHDQuality");

                if (string.IsNullOrEmpty(_key))
                    return 0;

                int _retVal;
                if (Int32.TryParse(_key, out _retVal))
                {
                    if (0 <= _retVal && 2 >= _retVal)
                        return _retVal;

                    return 0;
                }

                return 0;
            }

            set
            {
                int _key = 0;
                if (0 <= value && 2 >= value)
                    _key = value;

                RegisterManager.RegEntry.SetKey(RegisterEntry.CurrentUserKey,
                    @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Export\File\", _key, "AVCHDQuality");
            }
        }

        /// <summary>
        /// As with SDType, only 0 is accepted, so reads return 0 and writes store 0 whatever is
        /// passed.
        /// </summary>
        public static int WebType
        {
            get
            {
                string _key = string.Empty;
                _key = RegisterManager.RegEntry.GetKey(RegisterEntry.CurrentUserKey,
                    @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Export\File\", "WebType");

                if (string.IsNullOrEmpty(_key))
                    _key = RegisterManager.RegEntry.GetKey(RegisterEntry.LocalMachineKey,
                     @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Export\File\", "WebType");

                if (string.IsNullOrEmpty(_key))
                    return 0;

                int _retVal;
                if (Int32.TryParse(_key, out _retVal))
                {
                    if (0 == _retVal)
                        return _retVal;

                    return 0;
                }

                return 0;
            }

            set
            {
                int _key = 0;
                if (0 == value)
                    _key = value;

                RegisterManager.RegEntry.SetKey(RegisterEntry.CurrentUserKey,
                @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Export\File\", _key, "WebType");
            }
        }

        /// <summary>
        /// Machine-wide and read-only: the text "1" gives true, while 0, any other number,
        /// unparsable or missing text give false.
        /// </summary>
        public static bool WebUploadHD
        {
            get
            {
                string _key = string.Empty;
                _key = RegisterManager.RegEntry.GetKey(RegisterEntry.LocalMachineKey,
                    @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\App", "WebUploadHD");

                if (string.IsNullOrEmpty(_key))
                    return false;

                int _retVal;
                if (Int32.TryParse(_key, out _retVal))
                {
                    if (0 == _retVal)
                        return false;
                    else if (1 == _retVal)
                        return true;
                    
                    return false;
                }

                return false;
            }
        }

        /// <summary>
        /// Range 0 to 7 with 4 as default on both read and write. Example: 6 round-trips; 9 or "x"
        /// reads or stores as 4.
        /// </summary>
        public static int MP4Quality
        {
            get
            {
                string _key = string.Empty;
                _key = RegisterManager.RegEntry.GetKey(RegisterEntry.CurrentUserKey,
                    @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Export\File\", "MP4Quality");

                if (string.IsNullOrEmpty(_key))
                    _key = RegisterManager.RegEntry.GetKey(RegisterEntry.LocalMachineKey,
                     @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Export\File\", "MP4Quality");

                if (string.IsNullOrEmpty(_key))
                    return 4;

                int _retVal;
                if (Int32.TryParse(_key, out _retVal))
                {
                    if (0 <= _retVal && 7 >= _retVal)
                        return _retVal;

                    return 4;
                }

                return 4;
            }

            set
            {
                int _key = 4;
                if (0 <= value && 7 >= value)
                    _key = value;

                RegisterManager.RegEntry.SetKey(RegisterEntry.CurrentUserKey,
                @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Export\File\", _key, "MP4Quality");
            }
        }

        /// <summary>
        /// Accepts 0 or 1 on both sides; anything else, including missing text, becomes 0.
        /// </summary>
        public static int Optimize
        {
            get
            {
                string _key = string.Empty;
                _key = RegisterManager.RegEntry.GetKey(RegisterEntry.CurrentUserKey,
                    @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Export\File\", "Optimize");

                if (string.IsNullOrEmpty(_key))
                    _key = RegisterManager.RegEntry.GetKey(RegisterEntry.LocalMachineKey,
                     @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Export\File\", "Optimize");

                if (string.IsNullOrEmpty(_key))
                    return 0;

                int _retVal;
                if (Int32.TryParse(_key, out _retVal))
                {
                    if (0 == _retVal || 1 == _retVal)
                        return _retVal;

                    return 0;
                }

                return 0;
            }

            set
            {
                int _key = 0;
                if (0 == value || 1 == value)
                    _key = value;

                RegisterManager.RegEntry.SetKey(RegisterEntry.CurrentUserKey,
                @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Export\File\", _key, "Optimize");
            }
        }

        /// <summary>
        /// When neither hive has a value, the video format comes from RegionConf.xml in the
        /// application's base directory: NTSC maps to 0, PAL to 1, and any other format leaves 0.
        /// This lookup repeats on every get while the registry stays empty, because the result is
        /// not written back.
        /// </summary>
        public static int Format
        {
            get
            {
                string _key = string.Empty;
                _key = RegisterManager.RegEntry.GetKey(RegisterEntry.CurrentUserKey,
                    @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Export\File\", "Format");

                if (string.IsNullOrEmpty(_key))
                    _key = RegisterManager.RegEntry.GetKey(RegisterEntry.LocalMachineKey,
                     @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Export\File\", "Format");

                if (string.IsNullOrEmpty(_key))
                {
                    int _retVal = 0;

                    string _confPath = System.AppDomain.CurrentDomain.BaseDirectory + @"\RegionConf.xml";

                    // Any exception from loading or querying the region config propagates to the
                    // caller of the getter, so reading Format can throw when the file is missing
                    // or unreadable.
                    try
                    {
                        vmp.RegionConfig _conf = new vmp.RegionConfig(_confPath);
                        if (_conf != null)
                        {
                            var _video = _conf.GetVideoFormat();
                            if (_video == vmp.RegionConfig.VideoFormat.NTSC)
                            {
                                _retVal = 0;
                            }
                            else if (_video == vmp.RegionConfig.VideoFormat.PAL)
                            {
                                _retVal = 1;
                            }
                        }
                    }
                    catch (Exception _ex)
                    {
                        throw _ex;
                    }
                    return _retVal;
                }

                // A stored value is accepted only as 0 or 1; anything else reads as 0 without
                // consulting the config file.
                int _retVal2;
                if (Int32.TryParse(_key, out _retVal2))
                {
                    if (0 == _retVal2 || 1 == _retVal2)
                        return _retVal2;

                    return 0;
                }

                return 0;
            }

            set
            {
                int _key = 0;
                // Only 0 or 1 is written; once stored, the per-user value stops the region-config
                // lookup on later reads.
                if (0 == value || 1 == value)
                    _key = value;

                RegisterManager.RegEntry.SetKey(RegisterEntry.CurrentUserKey,
                @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Export\File\", _key, "Format");

            }
        }

        /// <summary>
        /// Accepts 0 or 1; missing or invalid text reads as 1, per-user then machine-wide.
        /// </summary>
        public static int WithLabels
        {
            get
            {
                string _key = string.Empty;
                _key = RegisterManager.RegEntry.GetKey(RegisterEntry.CurrentUserKey,
                    @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Export\File\", "WithLabels");

                if (string.IsNullOrEmpty(_key))
                    _key = RegisterManager.RegEntry.GetKey(RegisterEntry.LocalMachineKey,
                     @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Export\File\", "WithLabels");

                if (string.IsNullOrEmpty(_key))
                    return 1;

                int _retVal;
                if (Int32.TryParse(_key, out _retVal))
                {
                    if (0 == _retVal || 1 == _retVal)
                        return _retVal;

                    return 1;
                }

                return 1;
            }

            set
            {
                // The setter writes 0 for invalid input, while the getter's default for missing
                // text is 1.
                int _key = 0;
                if (0 == value || 1 == value)
                    _key = value;

                RegisterManager.RegEntry.SetKey(RegisterEntry.CurrentUserKey,
                @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Export\File\", _key, "WithLabels");
            }
        }

        /// <summary>
        /// Multi-string value read as an array. The machine-wide list is used only when the
        /// per-user read returns null, so a non-null empty per-user array is returned as is.
        /// </summary>
        public static string[] CheckedLabelsGUID
        {
            get
            {
                string[] _key = null;
                _key = RegisterManager.RegEntry.GetKeyForMultiSz(RegisterEntry.CurrentUserKey,
                    @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Export\File\", "Labels");

                if (null == _key)
                    _key = RegisterManager.RegEntry.GetKeyForMultiSz(RegisterEntry.LocalMachineKey,
                     @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Export\File\", "Labels");

                if (null == _key)
                    return null;

                return _key;
            }

            set
            {
                string[] _key;
                _key = value;

                // The array goes straight to SetKeyForMultiSz, including null or empty arrays,
                // with no filtering of its entries.
                RegisterManager.RegEntry.SetKeyForMultiSz(RegisterEntry.CurrentUserKey,
                @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Export\File\", _key, "Labels");
            }
        }

        /// <summary>
        /// Accepts 0 or 1; missing or invalid text reads as 1, and the setter stores 0 for invalid
        /// input.
        /// </summary>
        public static int RegisterFolder
        {
            get
            {
                string _key = string.Empty;
                _key = RegisterManager.RegEntry.GetKey(RegisterEntry.CurrentUserKey,
                    @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Export\File\", "RegisterFolder");

                if (string.IsNullOrEmpty(_key))
                    _key = RegisterManager.RegEntry.GetKey(RegisterEntry.LocalMachineKey,
                     @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Export\File\", "RegisterFolder");

                if (string.IsNullOrEmpty(_key))
                    return 1;

                int _retVal;
                if (Int32.TryParse(_key, out _retVal))
                {
                    if (0 == _retVal || 1 == _retVal)
                        return _retVal;

                    return 1;
                }

                return 1;
            }

            set
            {
                int _key = 0;
                if (0 == value || 1 == value)
                    _key = value;

                RegisterManager.RegEntry.SetKey(RegisterEntry.CurrentUserKey,
                @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Export\File\", _key, "RegisterFolder");
            }
        }

        /// <summary>
        /// Stored under the Disc export key rather than File; 0 or 1 accepted, with 0 for
        /// everything else on both sides.
        /// </summary>
        public static int WithMaterials
        {
            get
            {
                string _key = string.Empty;
                _key = RegisterManager.RegEntry.GetKey(RegisterEntry.CurrentUserKey,
                    @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Export\Disc\", "WithMaterials");

                if (string.IsNullOrEmpty(_key))
                    _key = RegisterManager.RegEntry.GetKey(RegisterEntry.LocalMachineKey,
                     @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Export\Disc\", "WithMaterials");

                if (string.IsNullOrEmpty(_key))
                    return 0;

                int _retVal;
                if (Int32.TryParse(_key, out _retVal))
                {
                    if (0 == _retVal || 1 == _retVal)
                        return _retVal;

                    return 0;
                }

                return 0;
            }

            set
            {
                int _key = 0;
                if (0 == value || 1 == value)
                    _key = value;

                RegisterManager.RegEntry.SetKey(RegisterEntry.CurrentUserKey,
                @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Export\Disc\", _key, "WithMaterials");
            }
        }

        /// <summary>
        /// Read-only and per-user, from an application key outside this program's own subtree; only
        /// 0 or 1 is returned, with anything else as 0.
        /// </summary>
        public static int LaunchedFirstSetting
        {
            get
            {
                string _key = string.Empty;
                _key = RegisterManager.RegEntry.GetKey(RegisterEntry.CurrentUserKey,
                    @"Software\Sony Corporation\PMB\Browser\1.0\", "LaunchedFirstSetting");

                if (string.IsNullOrEmpty(_key))
                    return 0;

                int _retVal;
                if (Int32.TryParse(_key, out _retVal))
                {
                    if (0 == _retVal || 1 == _retVal)
                        return _retVal;

                    return 0;
                }

                return 0;
            }
        }

        /// <summary>
        /// Empty text in both hives becomes null, so callers see null rather than an empty string
        /// for "not set".
        /// </summary>
        public static string ServiceType
        {
            get
            {
                string _key = string.Empty;
                _key = RegisterManager.RegEntry.GetKey(RegisterEntry.CurrentUserKey, 
                    @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Export\WEB\", "ServiceType");

                if (string.IsNullOrEmpty(_key))
                    _key = RegisterManager.RegEntry.GetKey(RegisterEntry.LocalMachineKey, 
                     @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Export\WEB\", "ServiceType");

                if (string.IsNullOrEmpty(_key))
                {
                    return null;
                }

                return _key;
            }

            set
            {
                string _key;
                _key = value;

                // Passes the string through unchanged, so setting null or empty is left to
                // SetKey's handling.
                RegisterManager.RegEntry.SetKey(RegisterEntry.CurrentUserKey, 
                @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Export\WEB\", _key, "ServiceType");
            }
        }

        /// <summary>
        /// Plain string with the same null-for-empty rule as ServiceType; no date parsing is done
        /// here, unlike LastCheckDateTime.
        /// </summary>
        public static string ServiceLastUpdated
        {
            get
            {
                string _key = string.Empty;
                _key = RegisterManager.RegEntry.GetKey(RegisterEntry.CurrentUserKey,
                    @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Export\WEB\", "ServiceLastUpdated");

                if (string.IsNullOrEmpty(_key))
                    _key = RegisterManager.RegEntry.GetKey(RegisterEntry.LocalMachineKey,
                     @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Export\WEB\", "ServiceLastUpdated");

                if (string.IsNullOrEmpty(_key))
                {
                    return null;
                }

                return _key;
            }

            set
            {
                string _key;
                _key = value;

                RegisterManager.RegEntry.SetKey(RegisterEntry.CurrentUserKey,
                @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Export\WEB\", _key, "ServiceLastUpdated");
            }
        }

        /// <summary>
        /// Raw machine-wide lookup of the PMB_SDK value with no fallback.
        /// </summary>
        public static string PMBPath
        {
            get
            {
                string returnPath = RegisterManager.RegEntry.GetKey(RegisterEntry.LocalMachineKey, @"SOFTWARE\Sony Corporation\PMB", "PMB_SDK");
                return returnPath;
            }
        }

        /// <summary>
        /// Raw machine-wide install path, read from the same key as KSTVersion.
        /// </summary>
        public static string KSTPath
        {
            get
            {
                string returnPath = RegisterManager.RegEntry.GetKey(RegisterEntry.LocalMachineKey, @"SOFTWARE\Sony Corporation\PELVOVAN Image Optimizer\1.0", "InstalledPath");
                return returnPath;
            }
        }

        public static string UploaderPath
        {
            get
            {
                string returnPath = RegisterManager.RegEntry.GetKey(RegisterEntry.LocalMachineKey, @"SOFTWARE\\Sony Corporation\\PMB\\Uploader\\ServiceUploader\\1.0", "InstalledLocation");
                // The file name is appended with no separator, so the stored location must end in
                // a backslash to form a valid path. If GetKey returns null, C# concatenation
                // treats it as empty and the result is the bare file name.
                returnPath += @"ServiceUploader.dll";
                return returnPath;
            }
        }

        /// <summary>
        /// Falls back to the machine-wide value only on null, not on empty, so an empty per-user
        /// string is returned rather than replaced.
        /// </summary>
        public static string TemplateID
        {
            get
            {
                string _key = null;
                _key = RegisterManager.RegEntry.GetKey(RegisterEntry.CurrentUserKey,
                    @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Template\", "TemplateID");

                if (null == _key)
                    _key = RegisterManager.RegEntry.GetKey(RegisterEntry.LocalMachineKey,
                     @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Template\", "TemplateID");

                if (null == _key)
                    return null;

                return _key;
            }

            set
            {
                string _key;
                _key = value;

                // Written per-user as given; a null or empty value then decides what the null
                // check in the getter sees.
                RegisterManager.RegEntry.SetKey(RegisterEntry.CurrentUserKey,
                @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Template\", _key, "TemplateID");
            }
        }

        /// <summary>
        /// Same null-only fallback as TemplateID, so an empty per-user CategoryID masks the
        /// machine-wide one.
        /// </summary>
        public static string CategoryID
        {
            get
            {
                string _key = null;
                _key = RegisterManager.RegEntry.GetKey(RegisterEntry.CurrentUserKey,
                    @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Template\", "CategoryID");

                if (null == _key)
                    _key = RegisterManager.RegEntry.GetKey(RegisterEntry.LocalMachineKey,
                     @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Template\", "CategoryID");

                if (null == _key)
                    return null;

                return _key;
            }

            set
            {
                string _key;
                _key = value;

                RegisterManager.RegEntry.SetKey(RegisterEntry.CurrentUserKey,
                @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Template\", _key, "CategoryID");
            }
        }

        public static String ApplicationId
        {
            get
            {
                // Raw machine-wide read from the update subkey, returned without validation.
                string returnPath = RegisterManager.RegEntry.GetKey(RegisterEntry.LocalMachineKey, @"SOFTWARE\Sony Corporation\PELVOVAN Movie Creator\1.0\PELVOVANUpdate5", "ApplicationId");                
                return returnPath;
            }
        }

        public static int AutoCheckInterval
        {
            get
            {
                String _key = String.Empty;
                // -1 marks "not configured" for both missing and unparsable text; a parsed value
                // is returned without a range check.
                int _retVal = -1;
                _key = RegisterManager.RegEntry.GetKey(RegisterEntry.LocalMachineKey, @"SOFTWARE\Sony Corporation\PELVOVAN Movie Creator\1.0\PELVOVANUpdate5", "AutoCheckInterval");
                if (!String.IsNullOrEmpty(_key))
                {
                    // A failed TryParse sets the out argument to 0, so it is reset to -1 to keep 0
                    // distinct from "invalid".
                    if (!Int32.TryParse(_key, out _retVal))
                    {
                        _retVal = -1;
                    }
                }
                return _retVal;
            }
        }

        public static DateTime LastCheckDateTime
        {
            get
            {
                string _key = string.Empty;
                // Per-user timestamp stored as text in DATE_TIME_FORMAT: four-digit year, month,
                // day, 24-hour hour, minute and second, separated by hyphens.
                _key = RegisterManager.RegEntry.GetKey(RegisterEntry.CurrentUserKey, @"SOFTWARE\Sony Corporation\PELVOVAN Movie Creator\1.0\PELVOVANUpdate5", "LastCheckDateTime");
                DateTime _ret;
                // Missing, null or malformed text fails TryParseExact and reads as
                // DateTime.MinValue. Parsing and the setter's ToString use the same format string,
                // so a written value reads back to the same second, with sub-second parts dropped.
                if (!DateTime.TryParseExact(_key, DATE_TIME_FORMAT, System.Globalization.CultureInfo.CurrentCulture, System.Globalization.DateTimeStyles.None, out _ret))
                {
                    _ret = DateTime.MinValue;
                }
                return _ret;
            }
            set
            {
                DateTime _key = value;

                RegisterManager.RegEntry.SetKey(RegisterEntry.CurrentUserKey, @"SOFTWARE\Sony Corporation\PELVOVAN Movie Creator\1.0\PELVOVANUpdate5", _key.ToString(DATE_TIME_FORMAT), "LastCheckDateTime");
            }
        }

        /// <summary>
        /// Missing text reads as 0, but unparsable or out-of-range text reads as 1. Example: "0"
        /// gives 0, "1" gives 1, "5" or "x" gives 1, and no value in either hive gives 0.
        /// </summary>
        public static int DisableDiscTemplate
        {
            get
            {
                String _key = string.Empty;

                _key = RegisterManager.RegEntry.GetKey(RegisterEntry.CurrentUserKey, @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Common", "DisableDiscTemplate");

                if (String.IsNullOrEmpty(_key))
                    _key = RegisterManager.RegEntry.GetKey(RegisterEntry.LocalMachineKey, @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Common", "DisableDiscTemplate");

                if (String.IsNullOrEmpty(_key))
                    return 0;

                int _retVal;
                if (Int32.TryParse(_key, out _retVal))
                {
                    if( 0 <= _retVal && 2 > _retVal )
                        return _retVal;
                    return 1;
                }
                else
                    return 1;
            }
        }

        public static String KSTVersion
        {
            get
            {
                // Raw machine-wide version text from the same key as KSTPath.
                string returnPath = RegisterManager.RegEntry.GetKey(RegisterEntry.LocalMachineKey, @"SOFTWARE\Sony Corporation\PELVOVAN Image Optimizer\1.0", "Version");
                return returnPath;
            }
        }

        /// <summary>
        /// Per-user only. 0 and 1 both map to WindowPreview, and 2 maps to FullScreenPreview. Other
        /// numbers, and unparsable text (TryParse then leaves 0), also give WindowPreview because
        /// that is the initial value.
        /// </summary>
        public static Preview2DMethodEnum Preview2DMethod
        {
            get
            {
                string _key = string.Empty;
                int _retVal = 0;
                Preview2DMethodEnum _ret = Preview2DMethodEnum.WindowPreview;

                _key = RegisterManager.RegEntry.GetKey(RegisterEntry.CurrentUserKey, @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Movie\Preview", "Preview2DMethod");
                if (!String.IsNullOrEmpty(_key))
                {
                    Int32.TryParse(_key, out _retVal);
                }

                switch (_retVal)
                {
                    case 0:
                    case 1:
                        _ret = Preview2DMethodEnum.WindowPreview;
                        break;

                    case 2:
                        _ret = Preview2DMethodEnum.FullScreenPreview;
                        break;
                };

                return _ret;
            }

            set
            {
                // Writes the enum's underlying integer as text; the getter recognises only 0 to 2,
                // and any other integer reads back as WindowPreview.
                string _key = ((int)value).ToString();

                RegisterManager.RegEntry.SetKey(RegisterEntry.CurrentUserKey, @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Movie\Preview", _key, "Preview2DMethod");
            }
        }

        /// <summary>
        /// Per-user only: 0 gives None, 1 Preview2D, 2 Preview3DFullScreen, and any other or
        /// unparsable text gives None.
        /// </summary>
        public static Preview3DMethodEnum Preview3DMethod
        {
            get
            {
                string _key = string.Empty;
                int _retVal = 0;
                Preview3DMethodEnum _ret = Preview3DMethodEnum.None;

                _key = RegisterManager.RegEntry.GetKey(RegisterEntry.CurrentUserKey, @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Movie\Preview", "Preview3DMethod");
                if (!String.IsNullOrEmpty(_key))
                {
                    Int32.TryParse(_key, out _retVal);
                }

                switch (_retVal)
                {
                    case 0:
                        _ret = Preview3DMethodEnum.None;
                        break;

                    case 1:
                        _ret = Preview3DMethodEnum.Preview2D;
                        break;

                    case 2:
                        _ret = Preview3DMethodEnum.Preview3DFullScreen;
                        break;
                };

                return _ret;
            }

            set
            {
                string _key = ((int)value).ToString();

                RegisterManager.RegEntry.SetKey(RegisterEntry.CurrentUserKey, @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Movie\Preview", _key, "Preview3DMethod");
            }
        }

        /// <summary>
        /// Parsed as UInt32, so negative or non-numeric text fails and leaves 0, giving None.
        /// Values 0 to 3 select the four listed cases, and higher numbers also fall back to None.
        /// </summary>
        public static UserSelectDevice Selected3DDevice
        {
            get
            {
                string _key = string.Empty;
                UInt32 _retVal = 0;
                UserSelectDevice _ret = UserSelectDevice.None;

                _key = RegisterManager.RegEntry.GetKey(RegisterEntry.CurrentUserKey, @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Movie\Preview", "Selected3DDevice");
                if (!String.IsNullOrEmpty(_key))
                {
                    UInt32.TryParse(_key, out _retVal);
                }

                switch (_retVal)
                {
                    case 0:
                        _ret = UserSelectDevice.None;
                        break;

                    case 1:
                        _ret = UserSelectDevice.PELVOVAN_3D_PANEL;
                        break;

                    case 2:
                        _ret = UserSelectDevice.NVIDIA_3D_VISION_ETC;
                        break;

                    case 3:
                        _ret = UserSelectDevice.Other;
                        break;
                };

                return _ret;
            }

            set
            {
                // The setter casts to int before writing, while the getter parses the text as
                // unsigned; a negative enum value would be stored but read back as None.
                string _key = ((int)value).ToString();

                RegisterManager.RegEntry.SetKey(RegisterEntry.CurrentUserKey, @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Movie\Preview", _key, "Selected3DDevice");
            }
        }

        /// <summary>
        /// Defaults to true when the value is missing, because _retVal starts at 1 and is only
        /// touched when text exists. With stored text, "0" gives false, "1" gives true, and "2" or
        /// unparsable text give false: a failed TryParse sets _retVal to 0, and unknown numbers
        /// leave _ret at false.
        /// </summary>
        public static bool Show3DExitInfo
        {
            get
            {
                string _key = string.Empty;
                int _retVal = 1;
                bool _ret = false;

                _key = RegisterManager.RegEntry.GetKey(RegisterEntry.CurrentUserKey, @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Movie\Preview", "Show3DExitInfo");
                if (!String.IsNullOrEmpty(_key))
                {
                    Int32.TryParse(_key, out _retVal);
                }

                switch (_retVal)
                {
                    case 0:
                        _ret = false;
                        break;

                    case 1:
                        _ret = true;
                        break;
                };

                return _ret;
            }

            set
            {
                string _key = string.Empty;
                // Written as the NUM_ONE or NUM_ZERO text, which the getter parses back to 1 or 0.
                if (value)
                {
                    _key = NUM_ONE;
                }
                else
                {
                    _key = NUM_ZERO;
                }

                RegisterManager.RegEntry.SetKey(RegisterEntry.CurrentUserKey, @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Movie\Preview", _key, "Show3DExitInfo");
            }
        }

        public static string HelpPath
        {
            get
            {
                // Raw machine-wide help directory with no fallback.
                string returnPath = RegisterManager.RegEntry.GetKey(RegisterEntry.LocalMachineKey, @"Software\Sony Corporation\PELVOVAN Creation Help", "HelpDir");
                return returnPath;
            }
        }

        /// <summary>
        /// Per-user flag where only the text "0" reads as 0; missing, unparsable or any other
        /// number reads as 1. The setter writes the given int unchecked, so storing 3 reads back as
        /// 1.
        /// </summary>
        public static int CracbPreviewReg
        {
            get
            {
                string _key = string.Empty;
                _key = RegisterManager.RegEntry.GetKey(RegisterEntry.CurrentUserKey,
                    @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Window\Dlg\DSET2\AdvancedSettings", "AdvancedSettingsPreview");

                if (string.IsNullOrEmpty(_key))
                    return 1;                
                
                int _retVal;
                if (Int32.TryParse(_key, out _retVal))
                {
                    if (0 == _retVal)
                        return _retVal;

                    return 1;
                }
                
                return 1;
            }

            set
            {
                int _key = 1;                
                _key = value;

                RegisterManager.RegEntry.SetKey(RegisterEntry.CurrentUserKey,
                    @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Window\Dlg\DSET2\AdvancedSettings", _key, "AdvancedSettingsPreview");
            }
        }

        /// <summary>
        /// Same 0-versus-everything-else rule as CracbPreviewReg, for the render setting under
        /// AdvancedSettings.
        /// </summary>
        public static int CracbRenderReg
        {
            get
            {
                string _key = string.Empty;
                _key = RegisterManager.RegEntry.GetKey(RegisterEntry.CurrentUserKey,
                    @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Window\Dlg\DSET2\AdvancedSettings", "AdvancedSettingsRender");

                if (string.IsNullOrEmpty(_key))
                    return 1;                

                int _retVal;
                if (Int32.TryParse(_key, out _retVal))
                {
                    if (0 == _retVal)
                        return _retVal;

                    return 1;
                }

                return 1;
            }

            set
            {
                int _key = 1;                
                _key = value;

                RegisterManager.RegEntry.SetKey(RegisterEntry.CurrentUserKey,
                    @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Window\Dlg\DSET2\AdvancedSettings", _key, "AdvancedSettingsRender");
            }
        }

        /// <summary>
        /// Same rule under the GeneralSettings key for the tray value: 0 stays 0, all else reads as
        /// 1.
        /// </summary>
        public static int CracbTrayReg
        {
            get
            {
                string _key = string.Empty;
                _key = RegisterManager.RegEntry.GetKey(RegisterEntry.CurrentUserKey,
                    @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Window\Dlg\DSET2\GeneralSettings", "GeneralSettingsTray");

                if (string.IsNullOrEmpty(_key))
                    return 1;                

                int _retVal;
                if (Int32.TryParse(_key, out _retVal))
                {
                    if (0 == _retVal)
                        return _retVal;

                    return 1;
                }

                return 1;
            }

            set
            {
                int _key = 1;                
                _key = value;

                RegisterManager.RegEntry.SetKey(RegisterEntry.CurrentUserKey,
                    @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Window\Dlg\DSET2\GeneralSettings", _key, "GeneralSettingsTray");
            }
        }

        /// <summary>
        /// Same 0-or-1 reading rule for the BGM value under GeneralSettings; the setter stores
        /// whatever int it is given.
        /// </summary>
        public static int CracbBGMReg
        {
            get
            {
                string _key = string.Empty;
                _key = RegisterManager.RegEntry.GetKey(RegisterEntry.CurrentUserKey,
                    @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Window\Dlg\DSET2\GeneralSettings", "GeneralSettingsBGM");

                if (string.IsNullOrEmpty(_key))
                    return 1;                

                int _retVal;
                if (Int32.TryParse(_key, out _retVal))
                {
                    if (0 == _retVal)
                        return _retVal;

                    return 1;
                }

                return 1;
            }

            set
            {
                int _key = 1;
                _key = value;

                RegisterManager.RegEntry.SetKey(RegisterEntry.CurrentUserKey,
                    @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Window\Dlg\DSET2\GeneralSettings", _key, "GeneralSettingsBGM");
            }
        }

        /// <summary>
        /// Raw per-user path with no fallback or existence check; the setter writes the given
        /// string unchanged.
        /// </summary>
        public static string BgmHistoryFilePath
        {
            get
            {
                string _key = string.Empty;
                _key = RegisterManager.RegEntry.GetKey(RegisterEntry.CurrentUserKey,
                    @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\File\BgmHistoryFilePath", "HistoryFilePath");

                return _key;
            }

            set
            {
                string _value = value;

                RegisterManager.RegEntry.SetKey(RegisterEntry.CurrentUserKey,
                    @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\File\BgmHistoryFilePath", _value, "HistoryFilePath");
            }
        }

        public static double Width
        {
            get
            {
                // Read as a DWORD through GetDWordKey, not as text like MainWindowWidth; a
                // returned 0 is treated as unset and replaced by 1366.
                double _size = RegisterManager.RegEntry.GetDWordKey(RegisterEntry.CurrentUserKey,
                    @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Window\Main\MainWindow", "WindowXSize");

                if (_size == 0)
                    _size = 1366;

                return _size;
            }

            set
            {
                double _key = value;

                // Stored per-user under the MainWindow key; storing 0 makes the next read return
                // the 1366 default.
                RegisterManager.RegEntry.SetKey(RegisterEntry.CurrentUserKey,
                @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Window\Main\MainWindow", _key, "WindowXSize");
            }
        }

        public static double Height
        {
            get
            {
                // DWORD read like Width; 0 becomes 768, matching the height Top assumes when
                // centring.
                double _size = RegisterManager.RegEntry.GetDWordKey(RegisterEntry.CurrentUserKey,
                    @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Window\Main\MainWindow", "WindowYSize");

                if (_size == 0)
                    _size = 768;

                return _size;
            }

            set
            {
                double _key = value;

                RegisterManager.RegEntry.SetKey(RegisterEntry.CurrentUserKey,
                @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Window\Main\MainWindow", _key, "WindowYSize");
            }
        }

        public static double Top
        {
            get
            {
                // With no stored position, a 768-pixel-high window is centred on the primary
                // screen: on a 1080-pixel screen m_Top becomes (1080 - 768) / 2 = 156. A stored
                // value replaces that; if it fails to parse, TryParse writes 0 into m_Top.
                // Negative results are returned as 0.
                string _positionKey = RegisterManager.RegEntry.GetKey(RegisterEntry.CurrentUserKey,
                    @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Window\Main\MainWindow", "WindowYPosition");

                if (String.IsNullOrEmpty(_positionKey))
                {
                    double _screenHeight = SystemParameters.PrimaryScreenHeight;

                    if (_screenHeight >= 768)
                        m_Top = (_screenHeight - 768) / 2;
                    else
                        m_Top = (768 - _screenHeight) / 2;
                }

                // The value is parsed straight into the shared static field, so every call
                // overwrites m_Top and no earlier result survives.
                if (!String.IsNullOrEmpty(_positionKey))
                    Double.TryParse(_positionKey, out m_Top);

                if (m_Top >= 0)
                    return m_Top;

                return 0;
            }

            set
            {
                double _key = value;

                RegisterManager.RegEntry.SetKey(RegisterEntry.CurrentUserKey,
                @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Window\Main\MainWindow", _key, "WindowYPosition");
            }
        }

        public static double Left
        {
            get
            {
                // Horizontal counterpart of Top using a width of 1366: on a 1920-pixel screen
                // m_Left becomes (1920 - 1366) / 2 = 277. A stored value takes precedence,
                // unparsable text yields 0, and negatives are returned as 0.
                string _positionKey = RegisterManager.RegEntry.GetKey(RegisterEntry.CurrentUserKey,
                    @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Window\Main\MainWindow", "WindowXPosition");

                if (String.IsNullOrEmpty(_positionKey))
                {
                    double _screenWidth = SystemParameters.PrimaryScreenWidth;

                    if (_screenWidth >= 1366)
                        m_Left = (_screenWidth - 1366) / 2;
                    else
                        m_Left = (1366 - _screenWidth) / 2;
                }

                // As in Top, parsing writes directly into the static m_Left field shared with
                // every other call.
                if (!String.IsNullOrEmpty(_positionKey))
                    Double.TryParse(_positionKey, out m_Left);

                if (m_Left >= 0)
                    return m_Left;

                return 0;
            }

            set
            {
                double _key = value;

                RegisterManager.RegEntry.SetKey(RegisterEntry.CurrentUserKey,
                @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Window\Main\MainWindow", _key, "WindowXPosition");
            }
        }

        public static String WindowMaximize
        {
            get
            {
                // Raw maximize state as text, per-user then machine-wide, with no parsing; callers
                // interpret the string themselves.
                String _key = RegisterManager.RegEntry.GetKey(RegisterEntry.CurrentUserKey,
                   @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Window\Main\MainWindow", "WindowMaximize");

                if (String.IsNullOrEmpty(_key))
                {
                    _key = RegisterManager.RegEntry.GetKey(RegisterEntry.LocalMachineKey, @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Window\Main\MainWindow", "WindowMaximize");
                }

                return _key;

            }
            set
            {
                // Writes the given string per-user only, leaving the machine-wide default in
                // place.
                RegisterManager.RegEntry.SetKey(RegisterEntry.CurrentUserKey, @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Window\Main\MainWindow", value, "WindowMaximize");
            }
        }
        #endregion
        
        /// <summary>
        /// Used by both LastCheckDateTime's TryParseExact and its ToString; changing it makes
        /// previously stored timestamps read as DateTime.MinValue.
        /// </summary>
        private static string DATE_TIME_FORMAT = "yyyy-MM-dd-HH-mm-ss";

        /// <summary>
        /// Scratch storage for the Top getter: it holds the last computed top coordinate, is
        /// overwritten on every get and is not read by the setter.
        /// </summary>
        private static double m_Top = 0;
        /// <summary>
        /// Scratch storage for the Left getter, written by each call in the same way as m_Top.
        /// </summary>
        private static double m_Left = 0;
    }
   
}
