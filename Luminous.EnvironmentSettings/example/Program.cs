/*
 * Takes an SDK folder as the first argument, loads that folder's environment through the static
 * EnvironmentSettings, then prints each resolved path, the project name and description, every
 * setting pair, and the result of a registry check for a Visual C++ runtime. InitBySdkFolder has
 * to run first, because every later call answers from what it loaded.
 */
using System;
using Luminous.EnvironmentSettings;

namespace EnvironmentSettingsExample
{
    /// <summary>
    /// Reads an SDK folder's config\Environment.ini and prints what the library answers from it.
    /// </summary>
    static class Program
    {
        static void Main( string[] args )
        {
            // With no argument, args[0] throws IndexOutOfRangeException before anything is
            // printed.
            EnvironmentSettings.InitBySdkFolder( args[0] );

            Console.WriteLine( "root:        " + EnvironmentSettings.GetRootPath() );
            Console.WriteLine( "data:        " + EnvironmentSettings.GetDataPath() );
            Console.WriteLine( "sdk:         " + EnvironmentSettings.GetSDKPath() );
#pragma warning disable CS0618 // GetBinPath is obsolete for bin\rt, which GetBinRtPath answers below
            Console.WriteLine( "bin:         " + EnvironmentSettings.GetBinPath() );
#pragma warning restore CS0618
            // With no game_x64 line in the ini, the tests expect this to be bin\exe\game\x64 under
            // the bin path.
            Console.WriteLine( "game x64:    " + EnvironmentSettings.GetGameExeFolder( "x64" ) );
            Console.WriteLine( "bin rt x64:  " + EnvironmentSettings.GetBinRtPath( "x64" ) );
            Console.WriteLine( "module:      " + EnvironmentSettings.GetModulePath() );
            Console.WriteLine( "project:     " + EnvironmentSettings.GetProjectName() + " (" + EnvironmentSettings.GetProjectDescription() + ")" );
            // Each pair prints as key=value, in the order GetSettings yields them.
            foreach( var setting in EnvironmentSettings.GetSettings() )
            {
                Console.WriteLine( "setting:     " + setting.Key + "=" + setting.Value );
            }
            Console.WriteLine( "VC++ 2015 Update 1 runtime installed: " + EnvironmentChecker.CheckRedistributableInstalled( VisualStudioVersion.VisualStudio2015_Update1 ) );
        }
    }
}
