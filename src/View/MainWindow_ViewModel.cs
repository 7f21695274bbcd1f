/*
 * Holds the state the main window binds to and runs the whole test suite on a background worker.
 * The constructor gets the tests from ReflectiveEnumerator and groups them by Category for
 * display. RunAllTests checks that a file or folder is chosen, then Bg_DoWork takes every test
 * through a fixed order: Reset, TestStart, then for each file CheckFileStart or CheckFileSkip,
 * CheckFileRow for each non-blank line, CheckFileEnd, and finally TestEnd. Exceptions from
 * TestStart, the file hooks and TestEnd are recorded on the test that threw them, and
 * ExportResults writes the results as fixed-width text.
 */
using Microsoft.Win32;
using BraroNex.Helpers;
using BraroNex.Logic;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;

namespace BraroNex.View
{
    public class MainWindow_ViewModel : NotificationObject
    {
        private string[] _filePaths;
        private string _folderPath;
        private bool _filepathChecked;
        private string _currentFileRunning;

        private Test _selectedTest;
        private bool _haveTestsRun;
        /// <summary>
        /// Display text built from FilePaths: the bare file name for one file, a count such as "(3
        /// files selected)" for several, and null for a null or empty array. RunAllTests uses it to
        /// decide whether a file has been chosen.
        /// </summary>
        public string FilePath
        {
            get
            {
                if (FilePaths == null) return null;
                else if (FilePaths.Length > 1) return String.Format("({0} files selected)", FilePaths.Length);
                else if (FilePaths.Length == 1) return new FileInfo(FilePaths[0]).Name;
                else return null;
            }
        }
        public string[] FilePaths
        {
            get
            {
                return _filePaths;
            }
            set
            {
                _filePaths = value;
                // FilePath has no setter, so this setter also raises its change to refresh that
                // label.
                RaisePropertyChanged("FilePaths");
                RaisePropertyChanged("FilePath");
            }
        }

        public string FolderPath
        {
            get
            {
                return _folderPath;
            }
            set
            {
                _folderPath = value;
                RaisePropertyChanged("FolderPath");
            }
        }

        /// <summary>
        /// True means a run uses FilePaths; false means it uses every file in FolderPath.
        /// </summary>
        public bool FilePathChecked
        {
            get
            {
                return _filepathChecked;
            }
            set
            {
                _filepathChecked = value;
                RaisePropertyChanged("FilePathChecked");
            }
        }

        public string CurrentFileRunning
        {
            get
            {
                return _currentFileRunning;
            }
            set
            {
                _currentFileRunning = value;
                RaisePropertyChanged("CurrentFileRunning");
            }
        }
        
        public Test SelectedTest
        {
            set
            {
                _selectedTest = value;
                RaisePropertyChanged("SelectedTest");
            }
            get
            {
                return _selectedTest;
            }
        }

        public bool HaveTestsRun
        {
            set
            {
                _haveTestsRun = value;
                RaisePropertyChanged("HaveTestsRun");
            }
            get
            {
                return _haveTestsRun;
            }
        }

        public string BuildVersion { get; set; }
        public bool TestResultsAvailable { get; set; }
        public ListCollectionView TestView { get; set; }
        public MainWindow_ViewModel()
        {
            // This list also backs TestView, and Bg_DoWork later reads it back through
            // SourceCollection.
            List<Test> tests = Helpers.ReflectiveEnumerator.GetEnumerableOfType<Test>(null).ToList();

            TestView = new ListCollectionView(tests);
            TestView.GroupDescriptions.Add(new PropertyGroupDescription("Category"));
            FilePathChecked = true;

            HaveTestsRun = false;
            // The version comes from the entry assembly, meaning the running application.
            BuildVersion = Assembly.GetEntryAssembly().GetName().Version.ToString();
        }

        public void RunAllTests()
        {
            if (FilePathChecked && string.IsNullOrWhiteSpace(FilePath))
            {
                MessageBox.Show("Please select a file path.");
            }
            else if (!FilePathChecked && String.IsNullOrWhiteSpace(FolderPath))
            {
                MessageBox.Show("Please select a folder path.");
            }
            else
            {
                BackgroundWorker bgwk = new BackgroundWorker();
                bgwk.WorkerReportsProgress = true;
                bgwk.DoWork += new DoWorkEventHandler(Bg_DoWork);
                bgwk.ProgressChanged += new ProgressChangedEventHandler(Bg_ProgressChanged);
                bgwk.RunWorkerCompleted += new RunWorkerCompletedEventHandler(Bg_RunWorkerCompleted);

                // The wait cursor and a false HaveTestsRun are set before the worker starts.
                // Bg_RunWorkerCompleted clears the cursor and sets HaveTestsRun only when no
                // exception escaped the work.
                Mouse.OverrideCursor = Cursors.Wait;
                HaveTestsRun = false;
                bgwk.RunWorkerAsync();
            }
        }

        private void Bg_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // BackgroundWorker raises this on the thread that started it, here the UI thread, so
            // setting the bound property is allowed. UserState carries the path passed to
            // ReportProgress.
            CurrentFileRunning = (string)e.UserState;
        }

        private void Bg_DoWork(object sender, DoWorkEventArgs e)
        {
            // This runs off the UI thread and copies the tests out of the view's source list
            // instead of going through the view itself.
            List<Test> tests = TestView.SourceCollection.Cast<Test>().ToList();

            //reset all tests in case they have been run before
            foreach (Test test in tests)
            {
                // Reset is not inside a try, so an exception here ends the whole run and reaches
                // Bg_RunWorkerCompleted as e.Error.
                test.Reset();
            }

            //start all tests
            foreach (Test test in tests)
            {
                try
                {
                    test.TestStart();
                }
                catch (Exception ex)
                {
                    test.AddError("N/A (Test Start)", ex);
                }
            }

            //loop through all files, or those of the folder when no file option is checked
            foreach (string filePath in FilePathChecked ? FilePaths : Directory.GetFiles(FolderPath))
            {
                //report the file currently being checked
                (sender as BackgroundWorker).ReportProgress(0, filePath);

                //check file start
                List<Test> applicableTests = new List<Test>();
                // Every test sees every file. Tests that apply to its type get CheckFileStart, the
                // rest get CheckFileSkip, and only the ones that apply take part in the row and
                // file-end steps for this file.
                foreach (Test test in tests)
                {
                    //determine if test applies to this file type
                    if (test.IsApplicable(FilenameParser.GetFileType(filePath)))
                    {
                        // The test is added before CheckFileStart runs, so it stays in the row and
                        // file-end steps even when CheckFileStart throws.
                        applicableTests.Add(test);
                        try
                        {
                            test.CheckFileStart(filePath);
                        }
                        catch (FilenameException fex)
                        {
                            test.Result.AddResultDetail(filePath, ResultType.Failed, fex.Message);
                            // A file-name error is recorded as a failed result for the file, not
                            // as a test error, and the file is marked finished for this test.
                            test.IsFileFinished = true;
                        }
                        catch (Exception ex)
                        {
                            test.AddError(filePath, ex);
                        }
                    }
                    else
                    {
                        test.CheckFileSkip(filePath);
                    }
                }

                // Each file is opened once and read line by line, and every applicable test gets
                // the same parsed row. An open or read error is not caught here and ends the run.
                using (FileStream fs = File.OpenRead(filePath))
                using (StreamReader sr = new StreamReader(fs))
                {
                    int rowNumber = 0;
                    while (!sr.EndOfStream)
                    {
                        //increment the row number
                        rowNumber = rowNumber + 1;

                        //skip blank lines
                        string row = sr.ReadLine();
                        // Row numbers are counted before this skip, so they stay equal to the
                        // file's physical line numbers after blank lines.
                        if (string.IsNullOrWhiteSpace(row)) continue;

                        //parse row into columns based on comma
                        char[] delimiters = { ',' };
                        // A plain comma split: a quoted field that holds a comma becomes two
                        // columns, and a trailing comma gives a final empty string.
                        string[] columns = row.Split(delimiters);

                        //check each test
                        foreach (Test test in applicableTests)
                        {
                            try
                            {
                                // Rows go only to tests whose IsResultFinished returns false for
                                // this file.
                                if (test.IsResultFinished(filePath) == false)
                                {
                                    test.CheckFileRow(filePath, rowNumber, row, columns);
                                }
                            }
                            catch (Exception ex)
                            {
                                test.AddError(filePath, ex, rowNumber);
                                //move along to the next test, this is the end for this one
                            }
                        }
                    }
                }

                //check file end
                foreach (Test test in applicableTests)
                {
                    try
                    {
                        // CheckFileEnd runs for each applicable test after the last row, even if
                        // that test threw on some rows.
                        test.CheckFileEnd(filePath);
                    }
                    catch (Exception ex)
                    {
                        test.AddError(filePath, ex);
                    }
                }
            }

            //run test end
            foreach (Test test in tests)
            {
                try
                {
                    // TestEnd runs once per test after all files, which is where the run-wide
                    // tests report their totals.
                    test.TestEnd();
                }
                catch (Exception ex)
                {
                    test.AddError("N/A (Test End)", ex);
                }
            }
        }

        private void Bg_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            Mouse.OverrideCursor = null;
            CurrentFileRunning = null;

            // e.Error is set only for exceptions that escaped Bg_DoWork, such as from Reset or
            // from opening a file. Test errors caught inside are already recorded, and such a run
            // still counts as completed.
            if (e.Error != null)
            {
                ErrorLogger.LogMessage("Error encountered when running the tests", e.Error);
                MessageBox.Show("An error was encountered. Please check the log for more details.","Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            else
                HaveTestsRun = true;
        }

        public void ExportResults(string filepath)
        {
            // FileMode.Create overwrites any existing file of that name.
            using (FileStream fs = new FileStream(filepath, FileMode.Create))
            {
                StreamWriter sw = new StreamWriter(fs);
                // First comes a summary block with one line per test: the name padded to 75
                // characters and the overall result type to 10.
                foreach (Test test in TestView)
                {
                    sw.WriteLine(String.Format("{0,-75}{1,-10}", test.Name, test.Result.Type));
                }

                // Then each test gets a blank line and one line per result detail of each file,
                // with name, file name, result and message left-aligned in widths of 75, 100, 10
                // and 200. Longer values are not cut, so they push the later columns right.
                foreach (Test test in TestView)
                {
                    sw.WriteLine();
                    foreach (FileResult fResult in test.Result.FileResults)
                    {
                        foreach (ResultDetail rDetail in fResult.Details)
                        {
                            sw.WriteLine(String.Format("{0,-75}{1,-100}{2,-10}{3,-200}", test.Name, fResult.Filename, rDetail.Result, rDetail.Message));
                        }
                    }
                }

                // Closing the writer flushes its buffered text into the stream before the using
                // block disposes it.
                sw.Close();
            }
        }
    }

}
