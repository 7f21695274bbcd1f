// Test helper: runs the checks as View.MainWindow_ViewModel.Bg_DoWork does (that class needs WPF),
// over the checks that ReflectiveEnumerator creates, and writes small CSV files to a temp folder.
using BraroNex.Helpers;
using BraroNex.Logic;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace BraroNex.Tests
{
    public static class Runner
    {
        /// <summary>
        /// Mirrors the app's run order: every check is reset and started, then each file goes row
        /// by row to the checks whose file type applies, and only then does every check end. An
        /// exception from one check is recorded on that check with AddError and does not stop the
        /// others.
        /// </summary>
        public static List<Test> Run(params string[] filePaths)
        {
            List<Test> tests = ReflectiveEnumerator.GetEnumerableOfType<Test>(null).ToList();
            foreach (Test test in tests) test.Reset();
            foreach (Test test in tests)
            {
                try { test.TestStart(); }
                catch (Exception ex) { test.AddError("N/A (Test Start)", ex); }
            }
            foreach (string filePath in filePaths)
            {
                List<Test> applicableTests = new List<Test>();
                foreach (Test test in tests)
                {
                    // File type comes from the name alone; checks that do not apply get
                    // CheckFileSkip, which is how a file shows as Skipped.
                    if (test.IsApplicable(FilenameParser.GetFileType(filePath)))
                    {
                        applicableTests.Add(test);
                        try { test.CheckFileStart(filePath); }
                        catch (FilenameException fex)
                        {
                            test.Result.AddResultDetail(filePath, ResultType.Failed, fex.Message);
                            test.IsFileFinished = true;
                        }
                        catch (Exception ex) { test.AddError(filePath, ex); }
                    }
                    else
                        test.CheckFileSkip(filePath);
                }
                // The counter rises for blank lines too, so reported row numbers match the file's
                // own line numbers.
                int rowNumber = 0;
                foreach (string row in File.ReadLines(filePath))
                {
                    rowNumber = rowNumber + 1;
                    if (string.IsNullOrWhiteSpace(row)) continue;
                    // A plain split on every comma: quotes stay part of the field, and a comma
                    // inside quotes still splits it.
                    string[] columns = row.Split(',');
                    foreach (Test test in applicableTests)
                    {
                        try
                        {
                            if (test.IsResultFinished(filePath) == false)
                                test.CheckFileRow(filePath, rowNumber, row, columns);
                        }
                        catch (Exception ex) { test.AddError(filePath, ex, rowNumber); }
                    }
                }
                foreach (Test test in applicableTests)
                {
                    try { test.CheckFileEnd(filePath); }
                    catch (Exception ex) { test.AddError(filePath, ex); }
                }
            }
            // Checks end only after every file has been read, so checks that compare across files,
            // such as those reporting under "(All Files)", see all of them.
            foreach (Test test in tests)
            {
                try { test.TestEnd(); }
                catch (Exception ex) { test.AddError("N/A (Test End)", ex); }
            }
            return tests;
        }

        public static T Get<T>(this List<Test> tests) where T : Test
        {
            // Single throws unless exactly one check of that type was created.
            return tests.OfType<T>().Single();
        }

        /// <summary>The details that a check recorded for one file, by file name.</summary>
        public static FileResult For(this Test test, string filePath)
        {
            // Matching on the bare name also finds pseudo-names such as "(All Files)" or "Labs",
            // which have no folder part; two files with the same name in one run would make Single
            // throw.
            return test.Result.FileResults.Single(f => f.Filename == Path.GetFileName(filePath));
        }

        /// <summary>Each file gets its own folder, so tests running side by side never share one.</summary>
        public static string Write(string fileName, params string[] rows)
        {
            string path = Path.Combine(Directory.CreateTempSubdirectory("braronex").FullName, fileName);
            File.WriteAllLines(path, rows);
            return path;
        }
    }
}
