using System;
using System.IO;
using System.Security.Cryptography;
using Luminous.EnvironmentSettings;
using Microsoft.Win32;
using Xunit;

namespace Tests
{
	public class EnvironmentSettingsTests
	{
		/// <summary>
		/// root/sdk/config/Environment.ini with relative paths, read by Init; returns root.
		/// </summary>
		private static string InitSampleSdk(string luminousIni)
		{
			// NewFolder also points LOCALAPPDATA at root\appdata, so the luminous.ini written
			// below is the one Init finds.
			var root = GraphicsConfigurationToolTests.NewFolder();
			Directory.CreateDirectory(Path.Combine(root, "sdk", "config"));
			// Paths resolve from sdk\config, so root=..\.. gives root and sdk=.. gives root\sdk.
			// The name key under [Uri] must not become the project name, and the [Setting] values
			// come back unexpanded.
			File.WriteAllText(Path.Combine(root, "sdk", "config", "Environment.ini"),
				"[Project]\r\nname=Sample\r\ndesc=The sample\r\n\r\n" +
				"[Uri]\r\nroot=..\\..\r\ndata=..\\..\\data\r\nsdk=..\r\nbin=..\\..\\bin\r\nmodule=..\\..\\data\\modules\r\nname=NotAProject\r\n\r\n" +
				"[Setting]\r\nShaderCache=.\\cache\r\nTemp=%TEMP%\r\n");
			// A null argument leaves Environment.ini alone in deciding every value.
			if (luminousIni != null)
			{
				var folder = Path.Combine(root, "appdata", "example-vendor", "luminous");
				Directory.CreateDirectory(folder);
				File.WriteAllText(Path.Combine(folder, "luminous.ini"), luminousIni);
			}
			// Clearing REBLACK_ROOT lets the test check that Init sets it to the resolved root.
			Environment.SetEnvironmentVariable("REBLACK_ROOT", null);
			EnvironmentSettings.Init(Path.Combine(root, "sdk", "config", "Environment.ini"));
			return root;
		}

		[Fact]
		public void InitReadsEnvironmentIni()
		{
			var root = InitSampleSdk(null);

			Assert.Equal(root, EnvironmentSettings.GetRootPath());
			Assert.Equal(Path.Combine(root, "data"), EnvironmentSettings.GetDataPath());
			Assert.Equal(Path.Combine(root, "sdk"), EnvironmentSettings.GetSDKPath());
			Assert.Equal(Path.Combine(root, "bin", "rt", "x64"), EnvironmentSettings.GetBinRtPath("x64"));
			Assert.Equal(".\\cache", EnvironmentSettings.GetSetting("ShaderCache", null));
			Assert.Equal("%TEMP%", EnvironmentSettings.GetSetting("Temp", null));
			Assert.Equal("data://modules", EnvironmentSettings.GetSetting("Module", null));
			Assert.Equal(Path.Combine(root, "data", "modules"), Path.GetFullPath(EnvironmentSettings.GetModulePath()));
			Assert.Equal("Sample", EnvironmentSettings.GetProjectName());
			Assert.Equal("The sample", EnvironmentSettings.GetProjectDescription());
			Assert.Equal(root, Environment.GetEnvironmentVariable("REBLACK_ROOT"));

			// With no file given, the file is found through REBLACK_ROOT.
			EnvironmentSettings.Init(null, false);
			// Init(null, false) finds the ini under root\sdk\config through REBLACK_ROOT.
			Assert.Equal(Path.Combine(root, "sdk", "config", "Environment.ini"), Path.GetFullPath(EnvironmentSettings.GetIniFilePath()));
			Assert.Equal("Sample", EnvironmentSettings.GetProjectName());
		}

		[Fact]
		public void LuminousIniOverridesEnvironmentIni()
		{
			var root = InitSampleSdk("[Uri]\r\nbin=..\\..\\rt\r\ndata=..\\..\\mydata\r\nmodule=..\\modules\r\n\r\n" +
				"[Project]\r\nname=<undefined>\r\n\r\n[Setting]\r\nShaderCache=D:\\cache\r\n");

			Assert.Equal(Path.Combine(root, "rt", "x64"), EnvironmentSettings.GetBinRtPath("x64"));
			Assert.Equal(Path.Combine(root, "mydata"), EnvironmentSettings.GetDataPath());
			Assert.Equal("sdk://modules", EnvironmentSettings.GetSetting("Module", null));
			Assert.Equal("Sample", EnvironmentSettings.GetProjectName());
			Assert.Equal("D:\\cache", EnvironmentSettings.GetSetting("ShaderCache", null));

			// A real name in luminous.ini does replace the project name.
			InitSampleSdk("[Project]\r\nname=Mine\r\n");
			Assert.Equal("Mine", EnvironmentSettings.GetProjectName());
		}

		[Fact]
		public void InitByArgumentsWritesAnEnvironmentFileNamedByItsHash()
		{
			var root = GraphicsConfigurationToolTests.NewFolder();
			// Every path here is absolute, and no ini exists before Init.
			var arg = new EnvironmentSettings.InitArg
			{
				RootPath = root,
				DataPath = Path.Combine(root, "data"),
				SDKPath = Path.Combine(root, "sdk"),
				BinPath = Path.Combine(root, "bin"),
				ProjectName = "Sample",
				Settings = new[] { new System.Collections.Generic.KeyValuePair<string, string>("Language", "ja") },
			};

			EnvironmentSettings.Init(arg);
			var file = Path.GetFullPath(EnvironmentSettings.GetIniFilePath());
			var bytes = File.ReadAllBytes(file);
			// The generated ini goes to the app data folder's ini subfolder and is named env_ plus
			// the lowercase hex MD5 of its own bytes.
			Assert.Equal(Path.Combine(root, "appdata", "example-vendor", "luminous", "ini"), Path.GetDirectoryName(file));
			Assert.Equal("env_" + BitConverter.ToString(MD5.Create().ComputeHash(bytes)).Replace("-", "").ToLowerInvariant() + ".ini", Path.GetFileName(file));
			Assert.Contains("[Setting]" + Environment.NewLine + "Language=ja", File.ReadAllText(file));
			Assert.Equal("Sample", EnvironmentSettings.GetProjectName());

			// The same arguments give the same content, so Init resolves to the same hash-named
			// file.
			EnvironmentSettings.Init(arg);
			Assert.Equal(file, Path.GetFullPath(EnvironmentSettings.GetIniFilePath()));

			var saved = Path.Combine(root, "saved.ini");
			// SaveIni writes the loaded ini byte for byte.
			EnvironmentSettings.SaveIni(saved);
			Assert.Equal(bytes, File.ReadAllBytes(saved));
		}

		[Fact]
		public void ToUriAndToLocalPathConvertPathsUnderDataAndSdk()
		{
			var root = InitSampleSdk(null);
			var dataFile = Path.Combine(root, "data", "chr", "a.tex");
			var sdkFile = Path.Combine(root, "sdk", "tools", "b.exe");

			Assert.Equal("data://chr/a.tex", EnvironmentSettings.ToUri(dataFile));
			Assert.Equal("sdk://tools/b.exe", EnvironmentSettings.ToUri(sdkFile));
			Assert.Equal(dataFile, Path.GetFullPath(EnvironmentSettings.ToLocalPath("data://chr/a.tex")));
			Assert.Equal(sdkFile, Path.GetFullPath(EnvironmentSettings.ToLocalPath("sdk://tools/b.exe")));
			// Spaces in folder and file names survive the round trip through an address.
			var spaced = Path.Combine(root, "data", "my modules", "a b.tex");
			Assert.Equal(spaced, Path.GetFullPath(EnvironmentSettings.ToLocalPath(EnvironmentSettings.ToUri(spaced))));
			// A path outside data and sdk has no address, and an unknown scheme has no local path;
			// both give an empty string.
			Assert.Equal("", EnvironmentSettings.ToUri(Path.Combine(root, "bin", "c.dll")));
			Assert.Equal("", EnvironmentSettings.ToLocalPath("bin://c.dll"));

			// A module line above the data and sdk lines finds no root yet, and gets an empty address.
			var ini = Path.Combine(root, "sdk", "config", "Environment.ini");
			// The file now has no root or data line, and module comes before sdk, so there is no
			// root to base the module address on.
			File.WriteAllText(ini, "[Uri]\r\nmodule=..\\modules\r\nsdk=..\r\n");
			EnvironmentSettings.Init(ini, false);
			Assert.Equal("", EnvironmentSettings.GetSetting("Module", null));
			// The sdk line still resolves, so sdk addresses keep working.
			Assert.Equal("sdk://tools/b.exe", EnvironmentSettings.ToUri(sdkFile));
		}

		[Fact]
		public void EnvironmentCheckerReadsTheRuntimeVersionsFromTheRegistry()
		{
			// Mono's registry has one view, so the x86 check reads the x64 key here; Wow6432Node is
			// where a 64-bit Windows keeps the x86 runtime's key, which the x64 check must not read.
			const string x64Key = @"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\DevDiv\vc\Servicing\14.0\RuntimeMinimum";
			const string x86Key = @"HKEY_LOCAL_MACHINE\SOFTWARE\Wow6432Node\Microsoft\DevDiv\vc\Servicing\14.0\RuntimeMinimum";
			try
			{
				// With neither key present, the check fails.
				Assert.False(EnvironmentChecker.CheckRedistributableInstalledx64(VisualStudioVersion.VisualStudio2015));

				// A version only under the Wow6432Node key must not satisfy the x64 check.
				Registry.SetValue(x86Key, "Version", "14.0.23506");
				Assert.False(EnvironmentChecker.CheckRedistributableInstalledx64(VisualStudioVersion.VisualStudio2015_Update1));

				// 14.0.23026 meets the VisualStudio2015 check but not Update1.
				Registry.SetValue(x64Key, "Version", "14.0.23026");
				Assert.False(EnvironmentChecker.CheckRedistributableInstalled(VisualStudioVersion.VisualStudio2015_Update1));
				Assert.True(EnvironmentChecker.CheckRedistributableInstalledx64(VisualStudioVersion.VisualStudio2015));
				Assert.True(EnvironmentChecker.CheckRedistributableInstalled(VisualStudioVersion.VisualStudio2015));

				// A value that is not a defined VisualStudioVersion throws
				// ArgumentOutOfRangeException.
				Assert.Throws<ArgumentOutOfRangeException>(() => EnvironmentChecker.CheckRedistributableInstalled((VisualStudioVersion)99));
			}
			finally
			{
				// Passing false makes the delete a no-op when a tree is absent, so cleanup works
				// however far the test got.
				Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\Wow6432Node\Microsoft\DevDiv", false);
				Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\Microsoft\DevDiv", false);
			}
		}
	}
}
