/*
 * Holds the state a file check shares across a run: a TestResults collector, the spec format and
 * path of the file being read, and that file's target date. CheckFileStart must run before a
 * file's rows. It decides from the file label whether the file is single-date, with one date taken
 * from the name, or multi-date, with a leading Target_Date column, and points _currentSpecFormat
 * at the matching listing; CheckFileEnd clears the path. Subclasses override the row and file
 * hooks, and CompareTo orders tests by category, offset and name.
 */
using BraroNex.Helpers;
using System;
using System.Globalization;

namespace BraroNex.Logic
{
    #region Base Class

    public abstract class Test : View.NotificationObject, IComparable<Test>
    {
        #region Abstract Stuff

        public abstract string Name { get; }
        public abstract string Description { get; }
        public abstract TestCategory Category { get; }
        public abstract void CheckFileRow(string filepath, int rowNumber, string row, string[] columns);
        public abstract bool IsApplicable(string filetype);

        #endregion

        #region Fields/Properties

        // Inner result, per test instance
        private TestResults _result;
        /// <summary>
        /// The setter raises a change notification so anything bound to Result sees a replaced
        /// collector, as happens in Reset.
        /// </summary>
        public TestResults Result
        {
            get { return _result; }
            set
            {
                _result = value;
                RaisePropertyChanged("Result");
            }
        }

        /// <summary>
        /// Set to false at each file start and to true by AddError. IsResultFinished reads it.
        /// </summary>
        private bool _fileFinished;
        public bool IsFileFinished
        {
            get { return _fileFinished; }
            set { _fileFinished = value; }
        }

        // Files
        private Helpers.FileSpecListing _singleDateListing, _multiDateListing;
        internal Helpers.FileSpecListing _currentSpecFormat;
        internal string _currentFilePath;
        /// <summary>
        /// When false, CheckFileStart neither sets a target date nor changes _currentSpecFormat, so
        /// the format keeps its value from any earlier file.
        /// </summary>
        internal bool _needsTargetDate = true;

        // Target Dates
        internal DateTime? _currentGlobalTargetDate;
        internal bool _currentlyMultidateFile;
        #endregion

        public Test()
        {
            // Reset is called here, so a subclass override of Reset runs before that subclass's
            // own constructor body.
            Reset();

            // Load file specs
            _singleDateListing = Helpers.SpecFileAccessor.LoadFileTypeDefinitions();
            _multiDateListing = Helpers.SpecFileAccessor.LoadFileTypeDefinitions();

            // Add target_date columns for multi-date version
            foreach (Helpers.FileSpec fs in _multiDateListing.Files)
            {
                fs.Columns.Insert(0,
                    new Helpers.FileSpecColumn() { Name = "Target_Date", DataType = "targetdate", MaxLength = -1, IsNullable = false }
                );
            }
        }

        public virtual void Reset()
        {
            Result = new TestResults();
        }

        public virtual int OrderOffset { get { return 0; } }

        public virtual void TestStart()
        {
            Result.StartRunning();
        }

        public virtual void CheckFileStart(string filepath)
        {
            IsFileFinished = false;

            // Reset Current Target Date
            _currentGlobalTargetDate = null;
            if (_needsTargetDate)
            {
                string label = null;
                try
                {
                    label = FilenameParser.GetFileLabel(filepath);
                }
                catch (FilenameException)
                {
                    // Can ignore, just use multi-date format
                }

                // An eight-digit label in yyyyMMdd form parses and selects the single-date format.
                // A null label, including one left null by FilenameException, or any other text
                // fails to parse and selects multi-date.
                CultureInfo culture = CultureInfo.CreateSpecificCulture("en-US");
                DateTime globalDate;
                if (DateTime.TryParseExact(label, "yyyyMMdd", culture, DateTimeStyles.None, out globalDate))
                {
                    // Valid date found, checking it for sanity
                    _currentGlobalTargetDate = globalDate;
                    // A parsed date inside this range is treated as no date, so the file falls
                    // back to the multi-date format.
                    if (_currentGlobalTargetDate.Value.Year == 2000 &&
                        _currentGlobalTargetDate.Value.Month == 1 &&
                        _currentGlobalTargetDate.Value.Day >= 1 && _currentGlobalTargetDate.Value.Day <= 10)
                    {
                        // Ignore dates between 2000-01-01 and 2000-01-10, we know
                        // something messed up these files
                        _currentGlobalTargetDate = null;
                    }
                }

                if (_currentGlobalTargetDate != null)
                {
                    // Single-date file found
                    _currentSpecFormat = _singleDateListing;
                    _currentlyMultidateFile = false;
                }
                else
                {
                    // multi-date file found
                    _currentSpecFormat = _multiDateListing;
                    _currentlyMultidateFile = true;
                }
            }

            // Set Filename
            _currentFilePath = filepath;
        }

        public void CheckFileSkip(string filepath)
        {
            Result.AddResultDetail(filepath, ResultType.Skipped, null);
        }

        public virtual void CheckFileEnd(string filepath)
        {
            _currentFilePath = null;
        }

        public virtual void TestEnd()
        {
            Result.FinishRunning();
        }

        public bool IsResultFinished(string filepath)
        {
            // The cap of 20 counts details across the whole Result, not just this file. Once it is
            // reached, every later file also reports finished.
            if (IsFileFinished || Result.Details.Count >= 20)
                return true;
            return false;
        }

        // Run this if we come into an unexpected situation
        public void AddError(string filepath, Exception ex, int rowNumber = -1)
        {
            // The row shown is -1 when no row number is passed. Only the logged message leaves the
            // row out in that case.
            Result.AddResultDetail(filepath, ResultType.Error, string.Format("Row {0}: An unexpected error was encountered. Please check the log file for more details.", rowNumber));
            string msg = string.Format("Error encountered when running:\r\ntest: {0}\r\nfile: {1}", this.Name, filepath);
            if (rowNumber > 0)
            {
                msg += string.Format("\r\nrow: {0}", rowNumber);
            }
            Helpers.ErrorLogger.LogMessage(msg, ex);
            // Marks the file finished so IsResultFinished returns true after an error.
            IsFileFinished = true;
        }

        public bool IsIndexOutOfRange(string[] columns, int index, int rowNumber)
        {
            // The Failed detail is filed under _currentFilePath, so this must be called between
            // CheckFileStart and CheckFileEnd.
            if (index >= columns.Length)
            {
                Result.AddResultDetail(_currentFilePath, ResultType.Failed, string.Format("Row {0}: A column used in this test is missing", rowNumber));
                return true;
            }
            return false;
        }

        public int CompareTo(Test obj)
        {
            // Example: within one category a metadata test with offset -10 sorts before a test
            // with offset 0; equal offsets fall back to comparing Name.
            int compare = this.Category.CompareTo(obj.Category);
            if (compare == 0)
                compare = this.OrderOffset.CompareTo(obj.OrderOffset);
            if (compare == 0)
                compare = this.Name.CompareTo(obj.Name);
            return compare;
        }
    }
    #endregion
}
