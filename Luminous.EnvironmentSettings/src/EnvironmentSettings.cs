using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Linq;
using System.Security.Cryptography;

namespace Luminous.EnvironmentSettings
{
    public static class EnvironmentSettings
    {
        /// <summary>
        /// Environment.ini を読み込んでいるかどうか
        /// </summary>
        /// <returns>読み込んでいれば true</returns>
        public static bool IsInitialized()
        {
            // An empty path means no Init has stored one yet. Init(string) sets it from its
            // argument, and SaveIni(null) sets it to the hashed file it names.
            return !string.IsNullOrEmpty(iniFilePath_);
        }

        /// <summary>
        /// Environment.ini を読み込んだファイルのパスを返す
        /// </summary>
        /// <returns>読み込んだ Environment.ini のファイルパス</returns>
        public static string GetIniFilePath()
        {
            return iniFilePath_;
        }

        /// <summary>
        /// RootPath を返す
        /// </summary>
        /// <returns>RootPath</returns>
        public static string GetRootPath()
        {
            return rootPath_;
        }

        /// <summary>
        /// DataPath を返す
        /// </summary>
        /// <returns>DataPath</returns>
        public static string GetDataPath()
        {
            return dataPath_;
        }

        /// <summary>
        /// SDKPath を返す
        /// </summary>
        /// <returns>SDKPath</returns>
        public static string GetSDKPath()
        {
            return sdkPath_;
        }

        /// <summary>
        /// Module の Path を返す
        /// </summary>
        /// <returns>Module Path</returns>
        public static string GetModulePath()
        {
            return ToLocalPath( GetSetting( "Module", "sdk://modules" ) );
        }

        /// <summary>
        /// SDKフォルダ内の modules のパスを返す
        /// </summary>
        public static string GetDefaultModulePath()
        {
            // Ignores any Module setting, unlike GetModulePath.
            return Path.Combine( sdkPath_, "modules" );
        }

        /// <summary>
        /// BinPath を返す
        /// </summary>
        /// <returns>BinPath</returns>
        [Obsolete("bin/rt/ を取得したい場合は GetBinRtPath 推奨")]
        public static string GetBinPath()
        {
            return binPath_;
        }

        /// <summary>
        /// BinPath/rt/[platform] を返す
        /// </summary>
        public static string GetBinRtPath( string platform )
        {
            // binRtPath_ is bin\rt after Init unless luminous.ini [Uri] bin replaced it. That
            // override changes this result but not GetBinPath or GetGameExeFolder. Example:
            // C:\r\bin\rt with x64 gives C:\r\bin\rt\x64.
            return Path.Combine( binRtPath_, platform );
        }

        /// <summary>
        /// ExePath を返す
        /// </summary>
        /// <returns>ExePath</returns>
        public static string GetExePath()
        {
            return exePath_;
        }

        /// <summary>
        /// ProgPath を返す
        /// </summary>
        /// <returns>ProgPath</returns>
        public static string GetProgPath()
        {
            return progPath_;
        }

        /// <summary>
        /// ProjectName を返す
        /// </summary>
        /// <returns>ProjectName</returns>
        public static string GetProjectName()
        {
            return projectName_;
        }

        /// <summary>
        /// ProjectDescription を返す
        /// </summary>
        /// <returns>ProjectDescription</returns>
        public static string GetProjectDescription()
        {
            return projectDesc_;
        }

        /// <summary>
        /// プラットフォーム毎の ゲーム実行バイナリを格納するフォルダのパス
        /// </summary>
        /// <param name="platform">プラットフォーム x86 or x64</param>
        /// <returns>ゲーム実行バイナリフォルダパス</returns>
        public static string GetGameExeFolder( string platform )
        {
            // The game_x64 override applies only to the exact, case-sensitive text x64. Any other
            // platform, or x64 without the override, uses bin\exe\game\<platform>; for example
            // C:\r\bin with x86 gives C:\r\bin\exe\game\x86.
            if( platform=="x64" && gameWinX64Path_!=null )
            {
                return gameWinX64Path_;
            }

            return Path.Combine( binPath_, "exe\\game", platform );
        }

        /// <summary>
        /// 設定値を取得
        /// </summary>
        public static string GetSetting( string key, string defaultValue )
        {
            string value;
            // Keys are matched case-sensitively, as written in a [Setting] section after trimming.
            if( settings_.TryGetValue( key, out value ) )
            {
                return value;
            }
            return defaultValue;
        }

        /// <summary>
        /// 設定値一覧を返す
        /// </summary>
        public static IEnumerable<KeyValuePair<string, string>> GetSettings()
        {
            // Returns the live dictionary, not a copy. Init(string) clears and refills this same
            // instance, while Init(InitArg) swaps in a new one, leaving earlier references on the
            // old contents.
            return settings_;
        }

        /// <summary>
        /// %LOCALAPPDATA% の値を返す
        /// </summary>
        /// <returns>%LOCALAPPDATA%</returns>
        public static string GetLocalAppDataPath()
        {
            // luminous.ini is looked for in this folder; an undefined LOCALAPPDATA stays
            // unexpanded in the result.
            return Environment.ExpandEnvironmentVariables( "%LOCALAPPDATA%/example-vendor/luminous" );
        }

        /// <summary>
        /// ファイルパスを扱いやすい文字列に変換
        /// </summary>
        /// <param name="fullPath">fullpath</param>
        /// <returns>変換後文字列(対応外なら空文字)</returns>
        public static string ToUri( string fullPath )
        {
            // Relative input is made absolute against the current directory before the prefix
            // tests.
            fullPath = Path.GetFullPath( fullPath );

            // This is a plain prefix test with no separator check, so a sibling folder that starts
            // with the data path's text also matches. Data is tested before sdk, so data wins if
            // one path contains the other. A root that is not set yet matches nothing.
            if( string.IsNullOrEmpty( dataPath_ ) == false && fullPath.StartsWith( dataPath_, StringComparison.OrdinalIgnoreCase ) )
            {
                // The trailing backslash makes Uri treat the root as a directory, so the relative
                // part excludes its last segment. It comes back percent-encoded, so it is decoded
                // for ToLocalPath, which takes the address as written.
                var rootUri = new Uri( dataPath_ + "\\" );
                return "data://" + Uri.UnescapeDataString( rootUri.MakeRelativeUri( new Uri( fullPath ) ).ToString() );
            }
            else if( string.IsNullOrEmpty( sdkPath_ ) == false && fullPath.StartsWith( sdkPath_, StringComparison.OrdinalIgnoreCase ) )
            {
                var rootUri = new Uri( sdkPath_ + "\\" );
                return "sdk://" + Uri.UnescapeDataString( rootUri.MakeRelativeUri( new Uri( fullPath ) ).ToString() );
            }

            // 未対応
            return string.Empty;
        }

        /// <summary>
        /// Uri(data://など)をパスに解決する
        /// </summary>
        /// <param name="uri">uri文字列</param>
        /// <returns>解決したパス(失敗なら空文字)</returns>
        public static string ToLocalPath( string uri )
        {
            if( uri.StartsWith( "data://" ) )
            {
                return Path.Combine( dataPath_, uri.Substring( 7 ) ).Replace( "/", "\\" );
            }
            else if( uri.StartsWith( "sdk://" ) )
            {
                return Path.Combine( sdkPath_, uri.Substring( 6 ) ).Replace( "/", "\\" );
            }

            // 未対応
            return string.Empty;
        }

        /// <summary>
        /// 環境情報を入力から作成する
        /// </summary>
        /// <param name="environentIniFile">Environment.iniのパス</param>
        /// <param name="readLuminousIni">luminous.iniを読み込むかどうか</param>
        public static void Init( string environentIniFile, bool readLuminousIni=true )
        {
            // Captured before anything else so the final step can tell whether the process already
            // had this variable; it also serves as the base for the default file location.
            string initialRootPath = Environment.GetEnvironmentVariable( "REBLACK_ROOT" );
            if( string.IsNullOrEmpty( environentIniFile ) )
            {
                // 指定がなければ REBLACK_ROOT から求める
                environentIniFile = Path.Combine( initialRootPath, "sdk\\config\\Environment.ini" );
            }
            // Recorded for GetIniFilePath and IsInitialized. endir below, the folder of this file,
            // anchors every relative path in both files.
            iniFilePath_ = environentIniFile;

            // Environment.iniがあるフォルダを取得し参照用Endir変数として使用する
            var endir = Path.GetDirectoryName( iniFilePath_ );

            // クリア
            rootPath_        = "";
            // Every field is reset so a second Init keeps nothing from an earlier file. Keys
            // absent from the new files stay empty, and the project name goes back to the
            // undefined marker.
            dataPath_        = "";
            sdkPath_         = "";
            binPath_         = "";
            binRtPath_       = "";
            exePath_         = "";
            progPath_        = "";
            gameWinX64Path_  = null;
            projectName_     = undefined_projectName_;
            projectDesc_     = "";
            settings_.Clear();

            // Code page 932 is the fallback encoding, and the true flag lets a byte order mark
            // override it, so the UTF-8 files SaveIni writes are read as UTF-8.
            using( var reader = new StreamReader( environentIniFile, Encoding.GetEncoding( 932 ), true ) )
            {
                // Lines before the first header count as Unknown, which the value branch treats
                // like [Uri]: only the [Setting] test and the name/desc checks look at the
                // section.
                Config_ItemType configItemType = Config_ItemType.Unknown;

                string line;
                while( (line = reader.ReadLine())!=null )
                {
                    // 前後の空白は取り除く
                    line = line.Trim();

                    // 空行は無視
                    if( line.Length == 0 )
                    {
                        continue;
                    }

                    // 項目名
                    if( line.StartsWith( "[" ) )
                    {
                        // [ {item} ]
                        if( Enum.TryParse( line.Substring( 1, line.Length - 2 ).Trim(), out configItemType ) == false )
                        {
                            // Enum.TryParse is case-sensitive here, so [Uri] matches but [uri] or
                            // an unlisted name falls back to Unknown. The name is taken between
                            // the first and the last character, whatever that last character is.
                            configItemType = Config_ItemType.Unknown;
                        }
                    }
                    else
                    {
                        // 値
                        var words = line.Split( new char[] { '=' }, 2, StringSplitOptions.RemoveEmptyEntries );
                        // Splitting into at most two parts keeps later = signs in the value, so
                        // a=b=c gives a and b=c. Because empty parts are dropped, lines like a= or
                        // =b yield one part and are skipped.
                        if( words.Count() == 2 )
                        {
                            if( configItemType == Config_ItemType.Setting )
                            {
                                // [Setting] values are stored as written, without variable
                                // expansion or path resolution, and a repeated key keeps its last
                                // value.
                                settings_[words[0].Trim()] = words[1].Trim();
                            }
                            else
                            {
                                // Every other section, name and desc included, has its %VAR%
                                // references expanded first.
                                var value = Environment.ExpandEnvironmentVariables( words[1].Trim() );

                                // 相対パスは「ファイルがあるディレクトリ」から計算した絶対パスに変換する
                                if( value.StartsWith( "." ) )
                                {
                                    // A leading dot covers both .\x and ..\x; for example, ..\data
                                    // with endir C:\r\sdk\config becomes C:\r\sdk\data.
                                    value = Path.GetFullPath( Path.Combine( endir, value ) );
                                }

                                // Key names are matched in lower case, so Root and ROOT both set
                                // rootPath_; unknown keys are dropped.
                                switch( words[0].Trim().ToLower() )
                                {
                                case "root": rootPath_ = value; break;
                                case "data": dataPath_ = value; break;
                                case "prog": progPath_ = value; break;
                                case "sdk": sdkPath_ = value; break;
                                case "bin": binPath_ = value; break;
                                case "exe": exePath_ = value; break;
                                case "game_x64": gameWinX64Path_ = value; break;
                                case "module":
                                    // ToUri sees the data and sdk roots only as set so far. A
                                    // module line placed before them in the file is stored as an
                                    // empty address, and GetModulePath then returns an empty
                                    // string.
                                    settings_["Module"] = ToUri( value );
                                    break;

                                case "name":
                                    // name and desc count only inside [Project]; elsewhere they
                                    // are dropped.
                                    if( configItemType != Config_ItemType.Project )
                                        break;
                                    projectName_ = value;
                                    break;
                                case "desc":
                                    if( configItemType != Config_ItemType.Project )
                                        break;
                                    projectDesc_ = value;
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            // Derived only after the whole file is read, so the position of the bin line does not
            // matter; with no bin entry this is just rt.
            binRtPath_ = Path.Combine( binPath_, "rt" );

            // luminous.iniを読み込み
            if( readLuminousIni )
            {
                // The variable is reused for the per-user file, which is optional: when it does
                // not exist, only the main file's values apply.
                environentIniFile = Path.Combine( GetLocalAppDataPath(), "luminous.ini" );
                if( System.IO.File.Exists( environentIniFile ) )
                {
                    using( var reader = new StreamReader( environentIniFile, Encoding.GetEncoding( 932 ), true ) )
                    {
                        // Unlike in the main file, lines outside [Uri], [Project] and [Setting]
                        // are ignored here.
                        Config_ItemType configItemType = Config_ItemType.Unknown;

                        string line;
                        while( (line = reader.ReadLine()) != null )
                        {
                            // 前後の空白は取り除く
                            line = line.Trim();

                            // 空行は無視
                            if( line.Length == 0 )
                            {
                                continue;
                            }

                            // 項目名
                            if( line.StartsWith( "[" ) )
                            {
                                // [ {item} ]
                                if( Enum.TryParse( line.Substring( 1, line.Length - 2 ).Trim(), out configItemType ) == false )
                                {
                                    configItemType = Config_ItemType.Unknown;
                                }
                            }
                            else
                            {
                                // 値
                                var words = line.Split( new char[] { '=' }, 2, StringSplitOptions.RemoveEmptyEntries );
                                if( words.Count() == 2 )
                                {
                                    string value = words[1].Trim();
                                    if( configItemType == Config_ItemType.Uri )
                                    {
                                        value = Environment.ExpandEnvironmentVariables( value );

                                        // 相対パスは「ファイルがあるディレクトリ」から計算した絶対パスに変換する
                                        if( value.StartsWith( "." ) )
                                        {
                                            // Relative paths here still resolve against the folder
                                            // of Environment.ini, not that of luminous.ini.
                                            value = Path.GetFullPath( Path.Combine( endir, value ) );
                                        }

                                        // 有効な項目があれば上書き
                                        switch( words[0].Trim().ToLower() )
                                        {
                                        // This bin entry replaces bin\rt itself rather than
                                        // binPath_, so it affects GetBinRtPath only.
                                        case "bin":
                                            binRtPath_ = value;
                                            break;
                                        case "data":
                                            dataPath_ = value;
                                            break;
                                        case "module":
                                            // Uses dataPath_ as it stands at this line, so a data
                                            // override counts only if it comes earlier in this
                                            // file.
                                            settings_["Module"] = ToUri( value );
                                            break;
                                        }
                                    }
                                    else if( configItemType == Config_ItemType.Project )
                                    {
                                        // {テキスト入力}
                                        switch( words[0].Trim().ToLower() )
                                        {
                                        case "name":
                                            // An empty value or the undefined marker leaves the
                                            // current name in place; desc is not read from this
                                            // file.
                                            if( string.IsNullOrEmpty( value ) == false && value != undefined_projectName_ )
                                            {
                                                projectName_ = value;
                                            }
                                            break;
                                        }
                                    }
                                    else if( configItemType == Config_ItemType.Setting )
                                    {
                                        // User settings replace same-named keys from
                                        // Environment.ini and add new ones, again without
                                        // expansion.
                                        settings_[words[0].Trim()] = value;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            if( string.IsNullOrEmpty( initialRootPath ) )
            {
                // Set for this process only when it was unset at entry, using the root read from
                // the files. An existing value is kept even if the files name another root.
                Environment.SetEnvironmentVariable( "REBLACK_ROOT", rootPath_ );
            }
        }

        /// <summary>
        /// SDKフォルダの位置から環境情報を初期化する
        /// </summary>
        public static void InitBySdkFolder( string sdkFolder )
        {
            // Example: C:\r\sdk gives C:\r\sdk\config\Environment.ini; luminous.ini is always read
            // on this path.
            Init( Path.Combine( sdkFolder, @"config\Environment.ini" ), true );
        }

        /// <summary>
        /// 環境情報を作る
        /// </summary>
        public class InitArg
        {
            /// <summary>
            /// REBLACK_ROOT
            /// </summary>
            public string RootPath { get; set; }

            /// <summary>
            /// "$(Root)/data/"
            /// </summary>
            public string DataPath { get; set; }

            /// <summary>
            /// "$(Root)/sdk/"
            /// </summary>
            public string SDKPath { get; set; }

            /// <summary>
            /// "$(Root)/prog/"
            /// </summary>
            public string ProgPath { get; set; }

            /// <summary>
            /// "$(Root)/bin/"
            /// </summary>
            public string BinPath { get; set; }

            /// <summary>
            /// "$(Root)/bin/win32/exe/game/" : Blackではシステム用です
            /// </summary>
            [Obsolete( "Blackではシステム用です" )]
            public string ExePath { get; set; }

            /// <summary>
            /// config/projectname.ini
            /// </summary>
            public string ProjectName { get; set; }
            
            /// <summary>
            /// settings
            /// </summary>
            public IEnumerable<KeyValuePair<string, string>> Settings { get; set; }
        }

        /// <summary>
        /// 環境情報を入力から作成する
        /// </summary>
        public static void Init( InitArg arg )
        {
            rootPath_    = arg.RootPath;
            dataPath_    = arg.DataPath;
            sdkPath_     = arg.SDKPath;
            progPath_    = arg.ProgPath;
            binPath_     = arg.BinPath;
            // Derived here as in Init(string); there is no luminous.ini override on this path.
            binRtPath_   = Path.Combine( binPath_, "rt" );
            exePath_     = arg.ExePath;
            projectName_ = arg.ProjectName;

            // settings_に上書き
            settings_ = new Dictionary<string, string>();
            if( arg.Settings != null )
            {
                foreach( var setting in arg.Settings )
                {
                    settings_.Add( setting.Key, setting.Value );
                }
            }

            // 環境情報ファイルを作成
            SaveIni( null );
        }

        /// <summary>
        /// iniの項目
        /// </summary>
        private enum Config_ItemType
        {
            /// <summary>
            /// Unknown is the starting state and the result of any header that does not parse; the
            /// other names must match section headers exactly.
            /// </summary>
            Unknown = 0,
            Uri,         // Environment.ini [Uri]
            Project,     // Environment.ini [Project] / luminous.ini [Project]
            Setting,     // Environment.ini [Setting] / luminous.ini [Setting]
        }

        /// <summary>
        /// ゲーム名があるかどうか
        /// </summary>
        public static bool HasProjectName()
        {
            // Both an empty name and the marker Init resets to count as no name; Init(InitArg) can
            // leave projectName_ null, which also gives false.
            return string.IsNullOrEmpty( projectName_ ) == false && projectName_ != undefined_projectName_;
        }

        /// <summary>
        /// 現在の情報をINIファイルにする
        /// </summary>
        public static void SaveIni( string file )
        {
            // The content is built in memory first because, for the default destination, its hash
            // decides the file name.
            MemoryStream ms = new MemoryStream();
            // Encoding.UTF8 emits a byte order mark, which lets Init detect the encoding when this
            // file is read back.
            StreamWriter sw = new StreamWriter( ms, Encoding.UTF8 );

            sw.WriteLine( "[Uri]" );
            // Empty paths are skipped, so they read back as empty after Init; the [Uri] and
            // [Project] headers are always written.
            if( string.IsNullOrEmpty( rootPath_ ) == false )
            {
                sw.WriteLine( "root=" + rootPath_ );
            }
            if( string.IsNullOrEmpty( dataPath_ ) == false )
            {
                sw.WriteLine( "data=" + dataPath_ );
            }
            if( string.IsNullOrEmpty( sdkPath_ ) == false )
            {
                sw.WriteLine( "sdk=" + sdkPath_ );
            }
            if( string.IsNullOrEmpty( progPath_ ) == false )
            {
                sw.WriteLine( "prog=" + progPath_ );
            }
            if( string.IsNullOrEmpty( binPath_ ) == false )
            {
                sw.WriteLine( "bin=" + binPath_ );
            }
            if( string.IsNullOrEmpty( exePath_ ) == false )
            {
                sw.WriteLine( "exe=" + exePath_ );
            }
            sw.WriteLine( "" );

            sw.WriteLine( "[Project]" );
            if( string.IsNullOrEmpty( projectName_ ) == false )
            {
                sw.WriteLine( "name=" + projectName_ );
            }

            // [Setting] appears only when at least one setting exists; keys and values are written
            // as they are.
            if (0 < settings_.Count)
            {
                sw.WriteLine("");
                sw.WriteLine("[Setting]");
                foreach (var setting in settings_)
                {
                    sw.WriteLine(setting.Key + "=" + setting.Value);
                }
            }

            sw.Flush();
            // Closing the writer also closes ms, but MemoryStream.ToArray still works on a closed
            // stream.
            sw.Close();

            if( file == null )
            {
                MD5CryptoServiceProvider cspMd5 = new MD5CryptoServiceProvider();
                // The hash serves only to name the file by its content; its 16 bytes give 32 hex
                // characters.
                byte[] hashMd5 = cspMd5.ComputeHash( ms.ToArray() );

                // 16進2文字表記にしてファイル名にする
                var hashStr = "";
                foreach( var hash in hashMd5 )
                {
                    // x2 writes each byte as two lowercase digits, for example 10 becomes 0a.
                    hashStr += hash.ToString( "x2" );
                }

                // Blackで使うときのファイル名はBlack側で定めた値
                var localAppDataPath = Path.Combine( Environment.GetEnvironmentVariable( "LocalAppData" ), @"example-vendor\luminous\ini" );
                // Identical content yields the same name, so an existing file is left as it is and
                // only a new state is written.
                iniFilePath_ = Path.Combine( localAppDataPath, "env_" + hashStr + ".ini" );
                if( !System.IO.File.Exists( iniFilePath_ ) )
                {
                    try
                    {
                        System.IO.Directory.CreateDirectory( localAppDataPath );
                        var fs = new System.IO.FileStream( iniFilePath_, FileMode.Create, FileAccess.Write );
                        var bytes = ms.ToArray();
                        fs.Write( bytes, 0, bytes.Length );
                        fs.Close();
                    }
                    catch
                    {
                        // 邪魔なダイアログを出さないため
                    }
                }
            }
            else
            {
                // An explicit file is overwritten with the same bytes; errors propagate here, and
                // iniFilePath_ is not changed.
                var fs = new System.IO.FileStream( file, FileMode.Create, FileAccess.Write );
                var bytes = ms.ToArray();
                fs.Write( bytes, 0, bytes.Length );
                fs.Close();
            }
        }

        /// <summary>
        /// ゲーム名未定
        /// </summary>
        private const string undefined_projectName_ = "<undefined>";

        /// <summary>
        /// ファイル読み込みが成功できていたパス
        /// </summary>
        private static string iniFilePath_ = "";

        /// <summary>
        /// Process-wide state shared by every method here. Empty text means not set, and
        /// Init(string) resets all of these before reading.
        /// </summary>
        private static string rootPath_         = "";
        private static string dataPath_         = "";
        private static string sdkPath_          = "";
        private static string binPath_          = "";
        private static string binRtPath_        = "";
        private static string exePath_          = "";
        private static string progPath_         = "";
        /// <summary>
        /// null rather than empty marks game_x64 as not set, which is what GetGameExeFolder checks.
        /// </summary>
        private static string gameWinX64Path_   = null;
        /// <summary>
        /// Starts at the undefined marker, so HasProjectName is false until a real name is read.
        /// </summary>
        private static string projectName_      = undefined_projectName_;
        private static string projectDesc_      = "";
        private static Dictionary<string, string> settings_ = new Dictionary<string, string>();
    }
}
