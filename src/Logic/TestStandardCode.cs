/*
 * Measures, for each file, how many rows carry a code found in a fixed list of known codes read
 * from embedded resource text files. The constructor reads each resource listed in DataFiles, line
 * by line, into one set. CheckFileStart clears the counters and finds the code and source column
 * positions. CheckFileRow counts rows whose source value is in SourceTypes, or every row when
 * SourceTypes is null. CheckFileEnd turns the counts into one result for that file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using BraroNex.Helpers;
using BraroNex.Logic;

namespace BraroNex.Logic
{
    public abstract class TestStandardCode : Test
    {
        internal HashSet<string> _codeSet;

        private int _rowCount;
        private int _matchCount;

        private int _codeColumnIndex;
        private int _sourceColumnIndex;

        internal abstract List<string> DataFiles { get; }
        internal abstract List<string> SourceTypes { get; }
        internal abstract string CodeLabel { get; }
        internal abstract string CodeColumn { get; }
        internal abstract string SourceColumn { get; }

        /// <summary>
        /// The base constructor reads the abstract DataFiles property, so the override runs before
        /// any subclass constructor body. It must not depend on state that such a body sets.
        /// </summary>
        public TestStandardCode()
        {
            _codeSet = new HashSet<string>();
            foreach (string dataFile in DataFiles)
            {
                // Resource names are "BraroNex." plus the entry in DataFiles, and a missing
                // resource yields a null stream.
                using (var textStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("BraroNex." + dataFile))
                {
                    StreamReader sr = new StreamReader(textStream);
                    while (!sr.EndOfStream)
                    {
                        // Each line becomes one code. Lookup is exact, case-sensitive string
                        // equality with the column value, so stray spaces or a different case do
                        // not match.
                        _codeSet.Add(sr.ReadLine());
                    }
                }
            }
        }
        public override void CheckFileStart(string filepath)
        {
            base.CheckFileStart(filepath);

            // The counters are cleared for each file here, so every file gets its own match rate.
            _rowCount = 0;
            _matchCount = 0;

            string filetype = FilenameParser.GetFileType(filepath);
            _codeColumnIndex = _currentSpecFormat.GetFileSpec(filetype).Columns.FindIndex(c => c.Name == CodeColumn);
            _sourceColumnIndex = _currentSpecFormat.GetFileSpec(filetype).Columns.FindIndex(c => c.Name == SourceColumn);
        }
        public override void CheckFileRow(string filepath, int rowNumber, string row, string[] columns)
        {
            if (IsIndexOutOfRange(columns, _sourceColumnIndex, rowNumber)) return;
            string source = columns[_sourceColumnIndex];

            if (SourceTypes == null || SourceTypes.Contains(source))
            {
                // A row counts toward the total once its source qualifies, even if the code column
                // then turns out to be out of range; such a row lowers the rate.
                _rowCount++;
                if (IsIndexOutOfRange(columns, _codeColumnIndex, rowNumber)) return;
                string code = columns[_codeColumnIndex];
                if (_codeSet.Contains(code))
                {
                    _matchCount++;
                }
            }
        }
        public override void CheckFileEnd(string filepath)
        {
            if (_rowCount == 0)
            {
                Result.AddResultDetail(filepath, ResultType.Skipped, "No rows tested");
                base.CheckFileEnd(filepath);
                return;
            }

            double fraction = ((double)_matchCount) / _rowCount;
            ResultType result = ResultType.Passed;
            // For example, 40 matches in 100 tested rows gives 0.40, below 0.5, so a Warning. 4
            // matches gives 0.04, a Failure, and 50 or more passes.
            if (fraction < 0.05)
            {
                result = ResultType.Failed;
            }
            else if (fraction < 0.5)
            {
                result = ResultType.Warning;
            }
            Result.AddResultDetail(filepath, result, String.Format("Match rate to known {1} codes is {0:P1}", fraction, CodeLabel));
            base.CheckFileEnd(filepath);
        }
    }
}
