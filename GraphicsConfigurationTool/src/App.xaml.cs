/*
 * At application startup, initializes the environment settings with the full path of the folder
 * two levels above the directory that holds the running assembly.
 */
using Luminous.EnvironmentSettings;
using System.Windows;

namespace GraphicsConfigurationTool
{
	/// <summary>
	/// Interaction logic for App.xaml
	/// </summary>
	public partial class App : Application
	{
		private void Application_Startup(object sender, StartupEventArgs e)
		{
			EnvironmentSettings.InitBySdkFolder(System.IO.Path.GetFullPath(System.IO.Path.Combine(System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location), @"..\..")));
		}
	}
}
