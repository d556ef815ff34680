/*
 * Holds the values of a graphics configuration screen together with the option lists it offers.
 * Only properties tagged with a Category attribute are saved by IniFile.Write; the option lists
 * and the Bind properties have none. The display and rendering resolutions each live in one
 * backing string that is shared by a plain WH property and a Bind property. Setting either Bind
 * property re-picks the other resolution so that its aspect ratio follows. It then raises
 * PropertyChanged for the other Bind property so a bound view refreshes it.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

namespace GraphicsConfigurationTool
{
	public class Data : INotifyPropertyChanged
	{
		/// <summary>
		/// Display resolution choices as parsed values. Because this is a public field,
		/// IniFile.Write skips it, since it reflects over properties only. It is the candidate list
		/// when the rendering resolution changes.
		/// </summary>
		public IEnumerable<Resolution> displayResolutionList_ = new List<Resolution>
		{
			new Resolution(1024, 768),
			new Resolution(1280, 720),
			new Resolution(1600, 900),
			new Resolution(1920, 1080),
			new Resolution(2880, 1620),
			new Resolution(3840, 1080),
			new Resolution(3840, 2160),
			new Resolution(7680, 4320),
			new Resolution(1680, 720),
			new Resolution(2560, 1080),
			new Resolution(3360, 1440),
		};
		public IEnumerable<string> DisplayResolutionList
		{
			get
			{
				// "Auto"を先頭に挿入
				var list = new List<string>(displayResolutionList_.Select(e => e.ToString()));
				// "Auto" cannot be parsed as WxH, so choosing it makes matchFromList leave the
				// rendering resolution unchanged.
				list.Insert(0, "Auto");
				return list;
			}
		}
		/// <summary>
		/// Shared by DisplayResolutionWH and DisplayResolutionBind; the WH setter changes it
		/// without adjusting the rendering resolution or raising any event.
		/// </summary>
		private string displayResolutionWH_ = "1920x1080";
		[Category("BasicSettings")]
		public string DisplayResolutionWH
		{
			get { return displayResolutionWH_; }
			set { displayResolutionWH_ = value; }
		}
		public string DisplayResolutionBind
		{
			get
			{
				return displayResolutionWH_;
			}
			set
			{
				displayResolutionWH_ = value;
				// Only the other resolution is re-picked and announced; no PropertyChanged is
				// raised for DisplayResolutionBind itself.
				renderingResolutionWH_ = matchFromList(renderingResolutionList_, renderingResolutionWH_, displayResolutionWH_);
				var t = PropertyChanged;
				if (t != null) { t(this, new PropertyChangedEventArgs("RenderingResolutionBind")); }
			}
		}

		/// <summary>
		/// Returns the resolution string from list whose aspect ratio is closest to
		/// aspectReference, or current itself when either string fails to parse or current's aspect
		/// is already within 0.1 of the reference. Example with the rendering list: reference
		/// 2560x1080 (2.370) and current 1920x1080 (1.778) differ by 0.59. 800x450 ties that but
		/// its width is further from 1920, so it is skipped. 1680x720 (2.333) takes over at 0.037,
		/// 2560x1080 wins at 0, and 3360x1440 at 0.037 is skipped, giving "2560x1080".
		/// </summary>
		private static string matchFromList(IEnumerable<Resolution> list, string current, string aspectReference)
		{
			Resolution reference, currentResolution;
			if (!Resolution.TryParse(aspectReference, out reference) || !Resolution.TryParse(current, out currentResolution))
			{
				return current;
			}
			var aspect = reference.GetAspectRatio();
			var nearestDifference = System.Math.Abs(currentResolution.GetAspectRatio() - aspect);
			// Starting from current means a candidate must match at least as well as current to be
			// chosen.
			if (nearestDifference < 0.1f) { return current; }
			var nearest = currentResolution;
			foreach (var candidate in list)
			{
				var difference = System.Math.Abs(candidate.GetAspectRatio() - aspect);
				if (difference > nearestDifference) { continue; }
				// On an equal aspect difference, the candidate whose width is closer to current's
				// wins; if both widths are equally close, the later candidate replaces the earlier
				// one.
				if (nearestDifference == difference)
				{
					if (System.Math.Abs((int)(nearest.Width - currentResolution.Width)) < System.Math.Abs((int)(candidate.Width - currentResolution.Width)))
					{
						continue;
					}
				}
				nearestDifference = difference;
				nearest = candidate;
			}
			return nearest.ToString();
		}

		/// <summary>
		/// Rendering resolution choices, used as the candidates when the display resolution
		/// changes; it has more entries than the display list, such as 5760x1620 and 7680x2160.
		/// </summary>
		public IEnumerable<Resolution> renderingResolutionList_ = new List<Resolution>
		{
			new Resolution(800, 450),
			new Resolution(1024, 576),
			new Resolution(1280, 720),
			new Resolution(1344, 756),
			new Resolution(1600, 900),
			new Resolution(1920, 1080),
			new Resolution(2880, 1620),
			new Resolution(3360, 1890),
			new Resolution(3840, 1080),
			new Resolution(3840, 2160),
			new Resolution(5760, 1620),
			new Resolution(5760, 3240),
			new Resolution(7680, 2160),
			new Resolution(7680, 4320),
			new Resolution(1680, 720),
			new Resolution(2560, 1080),
			new Resolution(3360, 1440),
		};
		public IEnumerable<string> RenderingResolutionList
		{
			get
			{
				return renderingResolutionList_
					.Select(e => e.ToString());
			}
		}
		private string renderingResolutionWH_ = "1920x1080";
		[Category("BasicSettings")]
		public string RenderingResolutionWH
		{
			get { return renderingResolutionWH_; }
			set { renderingResolutionWH_ = value; }
		}
		/// <summary>
		/// Mirror of DisplayResolutionBind: sets the rendering string, re-picks the display
		/// resolution from displayResolutionList_ to follow its aspect ratio, and announces only
		/// DisplayResolutionBind.
		/// </summary>
		public string RenderingResolutionBind
		{
			get
			{
				return renderingResolutionWH_;
			}
			set
			{
				renderingResolutionWH_ = value;
				displayResolutionWH_ = matchFromList(displayResolutionList_, displayResolutionWH_, renderingResolutionWH_);
				var t = PropertyChanged;
				if (t != null) { t(this, new PropertyChangedEventArgs("DisplayResolutionBind")); }
			}
		}

		/// <summary>
		/// Each list pairs the int kept in the matching setting with the label shown for it; the
		/// lists have no Category, so only the chosen int is written.
		/// </summary>
		public ObservableCollection<ViewIntString> MaxFramerateList
		{
			get;
		} = new ObservableCollection<ViewIntString>
		{
			new ViewIntString(30, "30fps"),
			new ViewIntString(60, "60fps"),
			new ViewIntString(120, "120fps"),
		};
		/// <summary>
		/// Holds the key of a MaxFramerateList entry; nothing here checks that the value is one of
		/// the listed keys.
		/// </summary>
		[Category("BasicSettings")]
		public int MaxFramerate
		{
			get;
			set;
		} = 30;
		[Category("BasicSettings")]
		public bool ShowFPS { get; set; }
		[Category("BasicSettings")]
		public bool ShowConfig { get; set; }
		[Category("DisplaySettings")]
		public bool VSync { get; set; }
		public ObservableCollection<ViewIntString> DisplayScalingModeList
		{
			get;
		} = new ObservableCollection<ViewIntString>
		{
			new ViewIntString(0, "LetterBox"),
			new ViewIntString(1, "ZoomEven"),
		};
		[Category("DisplaySettings")]
		public int DisplayScalingMode { get; set; }
		[Category("DisplaySettings")]
		public bool FP16BackBuffer { get; set; } = true;
		[Category("DisplaySettings")]
		public bool HardwareFullScreenMode { get; set; }
		[Category("DisplaySettings")]
		public bool FullScreenModeOnStartup { get; set; }
		[Category("DisplaySettings")]
		public bool HighPrecisionRenderTarget { get; set; }
		[Category("DisplaySettings")]
		public float HDRGammaScale { get; set; } = 1.3f;
		[Category("DisplaySettings")]
		public float HDRLuminanceScale { get; set; } = 1000.0f;
		public ObservableCollection<ViewIntString> TextureStreamingMemoryList
		{
			get;
		} = new ObservableCollection<ViewIntString>
		{
			new ViewIntString(0, "None"),
			new ViewIntString(300, "300MB"),
			new ViewIntString(400, "400MB"),
			new ViewIntString(800, "800MB"),
			new ViewIntString(2000, "2000MB"),
			new ViewIntString(4000, "4000MB"),
			new ViewIntString(6000, "6000MB"),
			new ViewIntString(8000, "8000MB"),
		};
		[Category("RenderingSettings")]
		public int TextureStreamingMemory { get; set; } = 300;
		[Category("RenderingSettings")]
		public bool HighSpecAsset { get; set; }
		public ObservableCollection<ViewIntString> TextureAnisotropicFilterList
		{
			get;
		} = new ObservableCollection<ViewIntString>
		{
			new ViewIntString(0, "+0"),
			new ViewIntString(4, "+4"),
			new ViewIntString(8, "+8"),
			new ViewIntString(12, "+12"),
			new ViewIntString(16, "+16"),
		};
		[Category("RenderingSettings")]
		public int TextureAnisotropicFilter { get; set; }
		public ObservableCollection<ViewIntString> LightingQualityList
		{
			get;
		} = new ObservableCollection<ViewIntString>
		{
			new ViewIntString(0, "Low"),
			new ViewIntString(1, "Normal"),
			new ViewIntString(2, "High"),
			new ViewIntString(3, "VeryHigh"),
		};
		[Category("RenderingSettings")]
		public int LightingQuality { get; set; } = 1;
		public ObservableCollection<ViewIntString> ShadowResolutionList
		{
			get;
		} = new ObservableCollection<ViewIntString>
		{
			new ViewIntString(50, "50%"),
			new ViewIntString(100, "100%"),
			new ViewIntString(200, "200%"),
			new ViewIntString(400, "400%"),
			new ViewIntString(800, "800%"),
		};
		[Category("RenderingSettings")]
		public int ShadowResolution { get; set; } = 100;
		public ObservableCollection<ViewIntString> ShadowDistanceScalingList
		{
			get;
		} = new ObservableCollection<ViewIntString>
		{
			new ViewIntString(25, "25%"),
			new ViewIntString(50, "50%"),
			new ViewIntString(100, "100%"),
			new ViewIntString(200, "200%"),
			new ViewIntString(400, "400%"),
			new ViewIntString(800, "800%"),
			new ViewIntString(1600, "1600%"),
		};
		[Category("RenderingSettings")]
		public int ShadowDistanceScaling { get; set; } = 100;
		public ObservableCollection<ViewIntString> ModelLODScalingList
		{
			get;
		} = new ObservableCollection<ViewIntString>
		{
			new ViewIntString(50, "50%"),
			new ViewIntString(100, "100%"),
			new ViewIntString(200, "200%"),
			new ViewIntString(400, "400%"),
			new ViewIntString(800, "800%"),
			new ViewIntString(1600, "1600%"),
		};
		[Category("RenderingSettings")]
		public int ModelLODScaling { get; set; } = 100;
		public ObservableCollection<ViewIntString> ScreenFilterDetailList
		{
			get;
		} = new ObservableCollection<ViewIntString>
		{
			new ViewIntString(0, "None"),
			new ViewIntString(1, "Basic"),
			new ViewIntString(2, "Normal"),
			new ViewIntString(3, "High"),
		};
		[Category("RenderingSettings")]
		public int ScreenFilterDetail { get; set; } = 2;
		public ObservableCollection<ViewIntString> AntialiasList
		{
			get;
		} = new ObservableCollection<ViewIntString>
		{
			new ViewIntString(0, "None"),
			new ViewIntString(1, "FXAA"),
			new ViewIntString(2, "TAA"),
		};
		[Category("RenderingSettings")]
		public int Antialias { get; set; } = 2;
		[Category("NVIDIAGameWorksSettings")]
		public bool NvidiaHairWorks { get; set; }
		[Category("NVIDIAGameWorksSettings")]
		public bool NvidiaVXAO { get; set; }
		[Category("NVIDIAGameWorksSettings")]
		public bool NvidiaTurf { get; set; }
		[Category("NVIDIAGameWorksSettings")]
		public bool NvidiaShadowLibs { get; set; }
		[Category("NVIDIAGameWorksSettings")]
		public bool NvidiaFlow { get; set; }
		[Category("NVIDIAGameWorksSettings")]
		public bool NvidiaTerrainTesselation { get; set; }
		/// <summary>
		/// Raised only by the two Bind setters; the other property setters never raise it.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;
	}
}
