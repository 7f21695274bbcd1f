/*
 * Cross-checks one identifier column between a parent file type and a child file type. Over the
 * whole run it gathers the distinct identifiers seen in each type, then reports what share of the
 * distinct child identifiers also appear among the parent ones. IsApplicable admits only the two
 * types, and CheckFileRow sends each row to the parent set or the child set by its file's type.
 * TestEnd gives a single run-wide result. The sets are created only in Reset, so Reset must run
 * before CheckFileRow or TestEnd.
 */
using BraroNex.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BraroNex.Logic
{
    public abstract class TestMatchedId : Test
    {
        /// <summary>
        /// Hash sets keep each identifier once, so the match ratio is over distinct values, not
        /// rows.
        /// </summary>
        internal HashSet<string> _parentIdSet;
        internal HashSet<string> _childIdSet;

        private int _childIdColumnIndex;
        private int _parentIdColumnIndex;
        private int _fileCount;

        internal abstract string MatchedColumn { get; }
        internal abstract string ParentType { get; }
        internal abstract string ChildType { get; }

        public override string Description { 
            get
            {
                return String.Format("Cross-checks the {2} and {1} files to verify that the linking column {0} uses the same identifier.", MatchedColumn, ParentType, ChildType);
            }
        }
        public override string Name
        {
            get
            {
                return String.Format("{0} matches the {2} and {1} files", MatchedColumn, ParentType, ChildType);
            }
        }

        public override int OrderOffset => -5;

        public override bool IsApplicable(string type)
        {
            return ParentType == type || ChildType == type;
        }

        public override void Reset()
        {
            base.Reset();
            _parentIdSet = new HashSet<string>();
            _childIdSet = new HashSet<string>();
            _fileCount = 0;
        }

        public override void CheckFileStart(string filepath)
        {
            base.CheckFileStart(filepath);
            // Both positions come from the two type specs whatever file is open, and each row uses
            // the one that matches its own file's type.
            _parentIdColumnIndex = _currentSpecFormat.GetColumnOrdinal(ParentType, MatchedColumn);
            _childIdColumnIndex = _currentSpecFormat.GetColumnOrdinal(ChildType, MatchedColumn);
            _fileCount++;
        }

        public override void CheckFileRow(string filepath, int rowNumber, string row, string[] columns)
        {
            // The file type is parsed from the file name on every row, and a file of neither type
            // adds nothing.
            if (FilenameParser.GetFileType(filepath) == ParentType)
            {
                if (IsIndexOutOfRange(columns, _parentIdColumnIndex, rowNumber)) return;
                string parentId = columns[_parentIdColumnIndex];
                _parentIdSet.Add(parentId);
            }
            else if (FilenameParser.GetFileType(filepath) == ChildType)
            {
                if (IsIndexOutOfRange(columns, _childIdColumnIndex, rowNumber)) return;
                string childId = columns[_childIdColumnIndex];
                _childIdSet.Add(childId);
            }
        }
        public override void TestEnd()
        {
            int childCount = 0;
            int matchCount = 0;

            // Skips when either side is empty, which also keeps childCount above zero before the
            // division.
            if (_parentIdSet.Count == 0)
            {
                base.Result.AddResultDetail("(All Files)", ResultType.Skipped, "No parent files included in test");
            }
            else if (_childIdSet.Count == 0)
            {
                Result.AddResultDetail("(All Files)", ResultType.Skipped, "No child files included in test");
            }
            else
            {
                foreach (string childId in _childIdSet)
                {
                    childCount = childCount + 1;
                    if (_parentIdSet.Contains(childId))
                    {
                        matchCount = matchCount + 1;
                    }
                }

                // For example, 10 distinct child IDs of which 3 are in the parent set gives 0.30,
                // a Warning. 7 of 10 gives 0.70, a pass, and 0 of 10 fails. A value of exactly
                // 0.66 is still a Warning.
                double fraction = ((double)matchCount / childCount);
                ResultType result = ResultType.Passed;
                if (fraction < 0.05)
                {
                    result = ResultType.Failed;
                }
                else if (fraction <= 0.66)
                {
                    result = ResultType.Warning;
                }
                Result.AddResultDetail("(All Files)", result, string.Format("{0:P1} of {1}s found in {2} matched to those in {3}", fraction, MatchedColumn, ChildType, ParentType));
            }

            base.TestEnd();
        }
    }
}
