/*
 * Tests for the graphics configuration tool's Data model and the IniFile reader and writer, and
 * for finding GraphicsConfig.ini through EnvironmentSettings.GetGameExeFolder. NewFolder gives
 * each test a fresh temp folder and points both app data variables into it.
 * EnvironmentSettingsTests uses it too. Parallel runs are switched off for the whole assembly,
 * because these tests change statics and environment variables that other tests read.
 */
using System;
using System.IO;
using GraphicsConfigurationTool;
using Luminous.EnvironmentSettings;
using Xunit;

// The library keeps its state in statics, and the tests set process-wide environment variables.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	public class GraphicsConfigurationToolTests
	{
		/// <summary>
		/// A new empty folder; LOCALAPPDATA points into it, so no per-user luminous.ini is read, and so
		/// does LocalAppData, which SaveIni reads and which is a name of its own on Linux.
		/// </summary>
		internal static string NewFolder()
		{
			// The N format writes the GUID as 32 hex digits with no hyphens, so each call makes a
			// new folder name.
			var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			Environment.SetEnvironmentVariable("LOCALAPPDATA", Path.Combine(folder, "appdata"));
			Environment.SetEnvironmentVariable("LocalAppData", Path.Combine(folder, "appdata"));
			return folder;
		}

		[Fact]
		public void StartFindsGraphicsConfigThroughEnvironmentIniAndReadsItOverTheDefaults()
		{
			var root = NewFolder();
			var sdk = Path.Combine(root, "sdk");
			Directory.CreateDirectory(Path.Combine(sdk, "config"));
			var environmentIni = Path.Combine(sdk, "config", "Environment.ini");
			// There is no game_x64 line, so the game folder falls back to bin\exe\game\x64 under
			// root\bin.
			File.WriteAllText(environmentIni, "[Uri]\r\nroot=..\\..\r\nbin=..\\..\\bin\r\n");

			EnvironmentSettings.InitBySdkFolder(sdk);
			var gameFolder = Path.Combine(root, "bin", "exe", "game", "x64");
			Assert.Equal(gameFolder, Path.GetFullPath(EnvironmentSettings.GetGameExeFolder("x64")));

			// The appended line joins the [Uri] section. From sdk\config, ..\..\game gives
			// root\game, and InitBySdkFolder runs again so the change is read.
			File.AppendAllText(environmentIni, "game_x64=..\\..\\game\r\n");
			EnvironmentSettings.InitBySdkFolder(sdk);
			gameFolder = Path.Combine(root, "game");
			Assert.Equal(gameFolder, Path.GetFullPath(EnvironmentSettings.GetGameExeFolder("x64")));

			Directory.CreateDirectory(gameFolder);
			// The file sets only some keys, and the rest keep Data's defaults: 300, 2 and
			// 1920x1080.
			File.WriteAllText(Path.Combine(gameFolder, "GraphicsConfig.ini"),
				"[BasicSettings]\r\nMaxFramerate=60\r\nShowFPS=1\r\n\r\n[DisplaySettings]\r\nFP16BackBuffer=0\r\nHDRGammaScale=2.5\r\n");
			var data = new Data();
			Assert.True(IniFile.Read(data.GetType(), data, Path.Combine(EnvironmentSettings.GetGameExeFolder("x64"), "GraphicsConfig.ini")));
			Assert.Equal(60, data.MaxFramerate);
			Assert.True(data.ShowFPS);
			Assert.False(data.FP16BackBuffer);
			Assert.Equal(2.5f, data.HDRGammaScale);
			Assert.Equal(300, data.TextureStreamingMemory);
			Assert.Equal(2, data.Antialias);
			Assert.Equal("1920x1080", data.DisplayResolutionWH);
		}

		[Fact]
		public void OkWritesSortedSectionsThatReadBackToTheSameValues()
		{
			var root = NewFolder();
			var path = Path.Combine(root, "GraphicsConfig.ini");
			var data = new Data { MaxFramerate = 120, ShowFPS = true, HDRGammaScale = 2.2f, Antialias = 1, NvidiaFlow = true };
			// Setting the display bind also sets the rendering bind, so both WH keys come out as
			// 2560x1080.
			data.DisplayResolutionBind = "2560x1080";

			Assert.True(IniFile.Write(data.GetType(), data, path));
			// The expected text sorts sections and keys by name, writes bools as 0 or 1, and ends
			// each section with an empty line.
			var expected = string.Join(Environment.NewLine,
				"[BasicSettings]", "DisplayResolutionWH=2560x1080", "MaxFramerate=120", "RenderingResolutionWH=2560x1080", "ShowConfig=0", "ShowFPS=1", "",
				"[DisplaySettings]", "DisplayScalingMode=0", "FP16BackBuffer=1", "FullScreenModeOnStartup=0", "HardwareFullScreenMode=0",
				"HDRGammaScale=2.2", "HDRLuminanceScale=1000", "HighPrecisionRenderTarget=0", "VSync=0", "",
				"[NVIDIAGameWorksSettings]", "NvidiaFlow=1", "NvidiaHairWorks=0", "NvidiaShadowLibs=0", "NvidiaTerrainTesselation=0", "NvidiaTurf=0", "NvidiaVXAO=0", "",
				"[RenderingSettings]", "Antialias=1", "HighSpecAsset=0", "LightingQuality=1", "ModelLODScaling=100", "ScreenFilterDetail=2",
				"ShadowDistanceScaling=100", "ShadowResolution=100", "TextureAnisotropicFilter=0", "TextureStreamingMemory=300", "");
			Assert.Equal(expected, File.ReadAllText(path));

			var read = new Data();
			Assert.True(IniFile.Read(read.GetType(), read, path));
			var rewritten = Path.Combine(root, "again.ini");
			// Reading the file back and writing it again gives exactly the same text.
			Assert.True(IniFile.Write(read.GetType(), read, rewritten));
			Assert.Equal(expected, File.ReadAllText(rewritten));

			// When the target folder does not exist, Write returns false instead of throwing.
			Assert.False(IniFile.Write(data.GetType(), data, Path.Combine(root, "missing", "GraphicsConfig.ini")));
		}

		[Fact]
		public void ReadCutsCommentsSkipsKeysBeforeASectionAndStopsAtABadValue()
		{
			var path = Path.Combine(NewFolder(), "GraphicsConfig.ini");
			// LightingQuality comes before any section and is skipped. Text after ; is cut off.
			// true and false are accepted for bools. TAA is not a number, so reading stops there
			// and ScreenFilterDetail=0 is never applied.
			File.WriteAllText(path,
				"LightingQuality=3\r\n[BasicSettings]\r\nShowFPS=true ; shown\r\nMaxFramerate=120;fps\r\n" +
				"[DisplaySettings]\r\nFP16BackBuffer=false\r\n[RenderingSettings]\r\nAntialias=TAA\r\nScreenFilterDetail=0\r\n");
			var data = new Data();

			Assert.False(IniFile.Read(data.GetType(), data, path));
			Assert.Equal(1, data.LightingQuality);
			Assert.True(data.ShowFPS);
			Assert.Equal(120, data.MaxFramerate);
			Assert.False(data.FP16BackBuffer);
			Assert.Equal(2, data.Antialias);
			Assert.Equal(2, data.ScreenFilterDetail);
		}

		[Fact]
		public void DeleteMessageNamesTheDeletedFile()
		{
			// The path is only formatted into the message, and no file is touched.
			var path = @"C:\SDK\bin\exe\game\x64\GraphicsConfig.ini";
			var message = string.Format(GraphicsConfigurationTool.Properties.Resources.DeleteConfigExecution, path);
			Assert.Contains(path, message);
		}

		[Fact]
		public void ResolutionBindsPairTheOtherResolutionByAspectRatio()
		{
			var data = new Data();
			var changed = new System.Collections.Generic.List<string>();
			// Records the order in which properties report a change.
			data.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);

			data.DisplayResolutionBind = "2560x1080";
			Assert.Equal("2560x1080", data.RenderingResolutionBind);
			// The display bind raises no event for itself here, only for the rendering bind it
			// paired.
			Assert.Equal(new[] { "RenderingResolutionBind" }, changed);

			// 1680x720 is within 0.1 of 2560x1080's ratio, so the display keeps it.
			data.RenderingResolutionBind = "1680x720";
			// 2560/1080 is about 2.37 and 1680/720 about 2.33, a gap near 0.04, so the display
			// keeps its value but still reports a change.
			Assert.Equal("2560x1080", data.DisplayResolutionBind);
			Assert.Equal(new[] { "RenderingResolutionBind", "DisplayResolutionBind" }, changed);

			// Of the 16:9 display entries, 2880x1620 has the width nearest 2560.
			data.RenderingResolutionBind = "2880x1620";
			Assert.Equal("2880x1620", data.DisplayResolutionBind);

			// Auto leaves the rendering bind alone, and DisplayResolutionWH follows the display
			// bind.
			data.DisplayResolutionBind = "Auto";
			Assert.Equal("2880x1620", data.RenderingResolutionBind);
			Assert.Equal("Auto", data.DisplayResolutionWH);
		}
	}
}
