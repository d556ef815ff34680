/*
 * Edits the game's GraphicsConfig.ini, found in the x64 executable folder, through a WPF window. A
 * Data object is filled from the file and bound as DataContext, and each button either writes it
 * back, swaps in defaults, deletes the file or just closes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;

namespace GraphicsConfigurationTool
{
    /// <summary>
    /// MainWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class MainWindow : Window
    {
        private string iniFilePath;
        public MainWindow()
        {
            iniFilePath = System.IO.Path.Combine(Luminous.EnvironmentSettings.EnvironmentSettings.GetGameExeFolder("x64"), "GraphicsConfig.ini");
            InitializeComponent();
            Data data = new Data();
            // Read fills the Data instance first and DataContext is set afterwards, so bindings
            // start out showing the loaded values.
            IniFile.Read(data.GetType(), data, iniFilePath);
            this.DataContext = data;
            Title += "(v" + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version + ")";
        }

        private void Window_Initialized(object sender, EventArgs e)
        {
            try
            {
                // Delete is enabled only when the file exists; any exception leaves the button in
                // its XAML default state.
                deleteButton.IsEnabled = System.IO.File.Exists(iniFilePath);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// A fresh Data rebinds every control to its defaults; the file is untouched until OK
        /// writes it.
        /// </summary>
        private void resetButton_Click(object sender, RoutedEventArgs e)
        {
            // initialize
            this.DataContext = new Data();
        }
        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            // export ini file.
            Data data = (Data)this.DataContext;
            // On a failed write the message is shown, but the window still closes and the edits
            // are lost.
            if(!IniFile.Write(data.GetType(), data, iniFilePath))
            {
                MessageBox.Show(string.Format("Cannot write file {0}", iniFilePath));
            }
            Close();
        }

        private void cancelButton_Click(object sender, RoutedEventArgs e)
        {
            // close form
            Close();
        }

        /// <summary>
        /// The window closes in every case: deleted, failed or no file present.
        /// </summary>
        private void deleteButton_Click(object sender, RoutedEventArgs e)
        {
            // delete file
            if(System.IO.File.Exists(iniFilePath))
            {
                try
                {
                    System.IO.File.Delete(iniFilePath);
                    MessageBox.Show(string.Format(GraphicsConfigurationTool.Properties.Resources.DeleteConfigExecution, iniFilePath));
                }
                catch (Exception ex)
                {
                    MessageBox.Show(string.Format("error {0}, {1}", ex.Message, iniFilePath));
                    
                }
            }
            // close form
            Close();
        }
    }
}
