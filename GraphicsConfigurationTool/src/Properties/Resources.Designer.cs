namespace GraphicsConfigurationTool.Properties {
    using System;
    
    
    /// <summary>
    ///   ローカライズされた文字列などを検索するための、厳密に型指定されたリソース クラスです。
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder クラスが ResGen
    // または Visual Studio のようなツールを使用して自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションと共に
    // ResGen を実行し直すか、または VS プロジェクトをビルドし直します。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   このクラスで使用されるキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("GraphicsConfigurationTool.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   厳密に型指定されたこのリソース クラスを使用して、すべての検索リソースの
        ///   現在のスレッドの CurrentUICulture プロパティをオーバーライドします。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Cancel に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string CancelButtonText {
            get {
                return ResourceManager.GetString("CancelButtonText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Delete に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string DeleteButtonText {
            get {
                return ResourceManager.GetString("DeleteButtonText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   グラフィックコンフィグデータを削除しました。
        ///ファイル {0} 
        ///
        ///次回起動時にアプリケーションは再度グラフィックコンフィグを初期化するはずです(推奨グラフィックを選んだ場合のみ)。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string DeleteConfigExecution {
            get {
                return ResourceManager.GetString("DeleteConfigExecution", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ultraのときは1.パス、2.シェーディングを0.5倍の解像度で持ってくる。　足りない感じー。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string DescriptionScreenFilterDetail {
            get {
                return ResourceManager.GetString("DescriptionScreenFilterDetail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Antialias に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string LabelAntialias {
            get {
                return ResourceManager.GetString("LabelAntialias", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Display Resolution に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string LabelDisplayResolution {
            get {
                return ResourceManager.GetString("LabelDisplayResolution", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Display Scaling Mode に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string LabelDisplayScalingMode {
            get {
                return ResourceManager.GetString("LabelDisplayScalingMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Full Screen Mode On Startup に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string LabelFullScreenModeOnStartup {
            get {
                return ResourceManager.GetString("LabelFullScreenModeOnStartup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hardware Full Screen Mode に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string LabelHardwareFullScreenMode {
            get {
                return ResourceManager.GetString("LabelHardwareFullScreenMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   HDR Display Target に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string LabelHDRDisplayTarget {
            get {
                return ResourceManager.GetString("LabelHDRDisplayTarget", resourceCulture);
            }
        }
        
        /// <summary>
        ///   HDR Ganma Scale に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string LabelHDRGammaScale {
            get {
                return ResourceManager.GetString("LabelHDRGammaScale", resourceCulture);
            }
        }
        
        /// <summary>
        ///   HDR Luminance Scale に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string LabelHDRLuminanceScale {
            get {
                return ResourceManager.GetString("LabelHDRLuminanceScale", resourceCulture);
            }
        }
        
        /// <summary>
        ///   High Precision Render Target に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string LabelHighPrecisionRenderTarget {
            get {
                return ResourceManager.GetString("LabelHighPrecisionRenderTarget", resourceCulture);
            }
        }
        
        /// <summary>
        ///   High Spec Asset に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string LabelHighSpecAsset {
            get {
                return ResourceManager.GetString("LabelHighSpecAsset", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lighting Quality に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string LabelLightingQuality {
            get {
                return ResourceManager.GetString("LabelLightingQuality", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Max Frame Rate に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string LabelMaxFramerate {
            get {
                return ResourceManager.GetString("LabelMaxFramerate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Model LOD Scaling に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string LabelModelLODScaling {
            get {
                return ResourceManager.GetString("LabelModelLODScaling", resourceCulture);
            }
        }
        
        /// <summary>
        ///   NVIDIA Flow に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string LabelNvidiaFlow {
            get {
                return ResourceManager.GetString("LabelNvidiaFlow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   NVIDIA HairWorks に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string LabelNvidiaHairWorks {
            get {
                return ResourceManager.GetString("LabelNvidiaHairWorks", resourceCulture);
            }
        }
        
        /// <summary>
        ///   NVIDIA HBAO に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string LabelNvidiaHBAO {
            get {
                return ResourceManager.GetString("LabelNvidiaHBAO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   NVIDIA ShadowWorks に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string LabelNvidiaShadowWorks {
            get {
                return ResourceManager.GetString("LabelNvidiaShadowWorks", resourceCulture);
            }
        }
        
        /// <summary>
        ///   NVIDIATerrain Tessalation に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string LabelNvidiaTerrainTesselation {
            get {
                return ResourceManager.GetString("LabelNvidiaTerrainTesselation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   NVIDIA Turf に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string LabelNvidiaTurf {
            get {
                return ResourceManager.GetString("LabelNvidiaTurf", resourceCulture);
            }
        }
        
        /// <summary>
        ///   NVIDIA VXAO に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string LabelNvidiaVXAO {
            get {
                return ResourceManager.GetString("LabelNvidiaVXAO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Particle Spec に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string LabelParticleSpec {
            get {
                return ResourceManager.GetString("LabelParticleSpec", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Rendering Resolution に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string LabelRenderingResolution {
            get {
                return ResourceManager.GetString("LabelRenderingResolution", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Screen Filter Detail に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string LabelScreenFilterDetail {
            get {
                return ResourceManager.GetString("LabelScreenFilterDetail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Shadow Distance Scaling に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string LabelShadowDistanceScaling {
            get {
                return ResourceManager.GetString("LabelShadowDistanceScaling", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Shadow Resolution に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string LabelShadowResolution {
            get {
                return ResourceManager.GetString("LabelShadowResolution", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Show Config に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string LabelShowConfig {
            get {
                return ResourceManager.GetString("LabelShowConfig", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Show FPS に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string LabelShowFPS {
            get {
                return ResourceManager.GetString("LabelShowFPS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Texture Anisotropic Filter に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string LabelTextureAnisotropicFilter {
            get {
                return ResourceManager.GetString("LabelTextureAnisotropicFilter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Texture Streaming Memory に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string LabelTextureStreamingMemory {
            get {
                return ResourceManager.GetString("LabelTextureStreamingMemory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   V-Sync に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string LabelVSync {
            get {
                return ResourceManager.GetString("LabelVSync", resourceCulture);
            }
        }
        
        /// <summary>
        ///   OK に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string OkButtonText {
            get {
                return ResourceManager.GetString("OkButtonText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Reset に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string ResetButtonText {
            get {
                return ResourceManager.GetString("ResetButtonText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Graphics Configuration Tool に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string WindowTitleText {
            get {
                return ResourceManager.GetString("WindowTitleText", resourceCulture);
            }
        }
    }
}
