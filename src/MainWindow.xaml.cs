/*
 * Code-behind for the main window: it makes a view model the window's data context and passes
 * button clicks and file drops to it. Opening and exporting each keep the last folder used in user
 * settings and start their dialog there. Choosing files or dropping them replaces the view model's
 * file list and runs every test at once.
 */
using Microsoft.Win32;
using BraroNex.Helpers;
using BraroNex.Logic;
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;

namespace BraroNex
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        View.MainWindow_ViewModel _vm;

        public MainWindow()
        {
            // The view model is set as DataContext before InitializeComponent, so it already
            // exists when the markup's bindings are created.
            _vm = new View.MainWindow_ViewModel();
            DataContext = _vm;
            InitializeComponent();
        }

        private void RunAll_Click(object sender, RoutedEventArgs e)
        {
            _vm.RunAllTests();
        }

        private void OpenFile_Click(object sender, RoutedEventArgs e)
        {
            string _openLocation = Properties.Settings.Default.openLocation;

            OpenFileDialog ofd = new OpenFileDialog();
            // An empty saved folder leaves the dialog at its default starting place.
            if (!String.IsNullOrEmpty(_openLocation))
            {
                ofd.InitialDirectory = _openLocation;
            }
            ofd.Multiselect = true;
            if (ofd.ShowDialog() ?? false)
            {
                // FileName is the first selected file, and its folder becomes the next starting
                // folder.
                FileInfo fi = new FileInfo(ofd.FileName);
                Properties.Settings.Default.openLocation = fi.Directory.FullName;
                Properties.Settings.Default.Save();
                // Setting FilePaths also refreshes the FilePath label before the run starts.
                _vm.FilePaths = ofd.FileNames;
                _vm.RunAllTests();
            }
        }

        private void Export_Click(object sender, RoutedEventArgs e)
        {
            string _saveLocation = Properties.Settings.Default.saveLocation;

            // The filter lists only .txt files, and DefaultExt adds .txt when the typed name has
            // no extension.
            SaveFileDialog sfd = new SaveFileDialog() { Filter = "Text Files | *.txt", DefaultExt = "txt" };
            if (!String.IsNullOrEmpty(_saveLocation))
            {
                sfd.InitialDirectory = _saveLocation;
            }
            if (sfd.ShowDialog() ?? false)
            {
                FileInfo fi = new FileInfo(sfd.FileName);
                Properties.Settings.Default.saveLocation = fi.Directory.FullName;
                Properties.Settings.Default.Save();
                _vm.ExportResults(sfd.FileName);
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
        }

        private void Window_Drop(object sender, DragEventArgs e)
        {
            // Only file drops are handled and other dragged data is ignored. A drop replaces the
            // current selection and reruns all tests right away.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                string[] Files = (string[])e.Data.GetData(DataFormats.FileDrop);
                _vm.FilePaths = Files;
                _vm.RunAllTests();
            }
        }
    }
}
