using BraroNex.Helpers;
using System;
using System.Linq;

namespace BraroNex.Logic
{
    public class NoHeaderRowTest : Test
    {
        //file spec to get column names from
        private FileSpec _fs;
        public override string Name => "No header row";
        public override string Description => "Files must not contain a header row containing column names";
        public override TestCategory Category => TestCategory.Global;



        //resets and/or initializes required data for a new file
        public override void CheckFileStart(string filepath)
        {
            base.CheckFileStart(filepath);
            // Spec for this file's type. It supplies the expected column names in spec order.
            _fs = _currentSpecFormat.GetFileSpec(FilenameParser.GetFileType(filepath));
        }

        public override void CheckFileRow(string filepath, int rowNumber, string row, string[] columns)
        {
            //only checks the first row - if more than one column has the same value as the column name, flag a failure
            //only 2 required because it's possible some columns can be in different order after an import issue is fixed            
            int matchCount = 0;
            // Stops at the shorter of the row and the spec, so extra or missing columns never
            // index out of range here.
            for(int i = 0; i < columns.Length && i < _fs.Columns.Count; i ++)
            {
                //shouldn't normally get an index error, but this protects against it
                if (IsIndexOutOfRange(columns, i, rowNumber))
                    return;
                // Comparison is by position and ignores case, so "case_id" in column 0 matches a
                // spec name "CASE_ID".
                if(columns[i].ToLower() == _fs.Columns[i].Name.ToLower())
                {
                    matchCount++;
                }
            }
            //more than one match = likely header row - flag failure
            if(matchCount >= 2)
            {
                Result.AddResultDetail(filepath, ResultType.Failed, $"{matchCount} fields in the first row were matched to the column names, likely indicating a header row");
            }
            else
                //less than two matches = pass the test since no header row is detected
                Result.PassIfEmpty(filepath);
            // Only the first row is ever examined. Marking the file finished ends row checks for
            // this test.
            IsFileFinished = true;
        }

        public override bool IsApplicable(string filetype)
        {
            return true;
        }
    }
}
