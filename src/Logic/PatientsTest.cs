/*
 * Declares the checks run on Patients files. One warns on each Medical_Record_Number that contains
 * a non-digit, reading the column position from the spec format chosen when the file starts.
 * Another gathers the source system of every Patients and Cases file across the whole run and
 * judges them once, at TestEnd. The rest pass column names to shared base checks, including a
 * Patient_ID match with Cases as the parent.
 */
using BraroNex.Helpers;
using System;
using System.Linq;

namespace BraroNex.Logic
{
    #region PatientsTest

    public class PatientsMetadataTest : TestMetadata
    {
        public override string Name { get { return "Patients file matches column specification"; } }
        public override TestCategory Category { get { return TestCategory.Patients; } }

        public override bool IsApplicable(string filetype)
        {
            return filetype == "Patients";
        }
    }

    public class PatientsNumericMrnTest : Test
    {
        public override string Name { get { return "Medical Record Number is numeric"; } }
        public override string Description { get { return "Medical Record Number typically do not contain non-numeric characters."; } }
        public override TestCategory Category { get { return TestCategory.Patients; } }
        public override bool IsApplicable(string filetype)
        {
            return filetype == "Patients";
        }

        /// <summary>
        /// Position of Medical_Record_Number in the current file's spec format, looked up again at
        /// each file start because the multi-date format inserts Target_Date first.
        /// </summary>
        private int _mrnColumnIndex;
        public override void CheckFileStart(string filepath)
        {
            // The base call must come first, because it sets _currentSpecFormat from the file name
            // and the ordinal lookup below reads it.
            base.CheckFileStart(filepath);

            _mrnColumnIndex = _currentSpecFormat.GetColumnOrdinal("Patients", "Medical_Record_Number");
        }

        public override void CheckFileRow(string filepath, int rowNumber, string row, string[] columns)
        {
            // Rows too short to reach the MRN position get a Failed detail from IsIndexOutOfRange
            // and are not checked further.
            if (IsIndexOutOfRange(columns, _mrnColumnIndex, rowNumber))
                return;
            string mrn = columns[_mrnColumnIndex];
            // Any non-digit triggers the warning, so "A1234" or "12-34" warns while "001234" does
            // not. An empty value has no characters and never warns.
            if (mrn.Count(c => !Char.IsDigit(c)) > 0)
            {
                Result.AddResultDetail(filepath, ResultType.Warning,
                    string.Format("Row {0}: Found a MRN with non-numeric characters ({1})", rowNumber, mrn)
                );
            }
        }

        public override void CheckFileEnd(string filepath)
        {
            // Records this file's outcome through PassIfEmpty before the base clears the current
            // path.
            Result.PassIfEmpty(filepath);
            base.CheckFileEnd(filepath);
        }
    }

    public class PatientsMatchedIdTest : TestMatchedId
    {
        public override TestCategory Category { get { return TestCategory.Patients; } }
        internal override string MatchedColumn { get { return "Patient_ID"; } }
        internal override string ParentType { get { return "Cases"; } }
        internal override string ChildType { get { return "Patients"; } }
    }

    public class PatientsEthnicityPairTest : TestColumnPair
    {
        public override string Name { get { return "Ethnicity ID / Name is NULL at the same time"; } }
        public override TestCategory Category { get { return TestCategory.Patients; } }
        internal override string ColumnA { get { return "Ethnicity_ID"; } }
        internal override string ColumnB { get { return "Ethnicity_Name"; } }

        public override bool IsApplicable(string filetype)
        {
            return filetype == "Patients";
        }
    }

    public class PatientsRacePairTest : TestColumnPair
    {
        public override string Name { get { return "Race ID / Name is NULL at the same time"; } }
        public override TestCategory Category { get { return TestCategory.Patients; } }
        internal override string ColumnA { get { return "Race_ID"; } }
        internal override string ColumnB { get { return "Race_Name"; } }

        public override bool IsApplicable(string filetype)
        {
            return filetype == "Patients";
        }
    }
    
    public class PatientsSingleSourceSystem : Test
    {
        public override string Name { get { return "Single source system used for Patients and Cases"; } }
        public override string Description { get { return "While other file types can come from many systems, patient and case definitions should be pulled from the same one. Additionally, only a single source system should be used within a given instance."; } }
        public override TestCategory Category { get { return TestCategory.Patients; } }

        /// <summary>
        /// Distinct source systems seen across all applicable files in one run. Only Reset clears
        /// it, not each new file.
        /// </summary>
        private System.Collections.Generic.List<string> _sourceSystems;
        /// <summary>
        /// Counts Patients files only. Cases files add their source system but cannot by themselves
        /// make the test pass or fail.
        /// </summary>
        private int _patientFileCount;

        public override void Reset()
        {
            base.Reset();
            _sourceSystems = new System.Collections.Generic.List<string>();
            _patientFileCount = 0;
        }
        /// <summary>
        /// All the work is done in CheckFileStart and TestEnd, since the source system is read from
        /// the file name rather than from rows.
        /// </summary>
        public override void CheckFileRow(string filepath, int rowNumber, string row, string[] columns)
        {
            // Do Nothing
        }

        public override void CheckFileStart(string filepath)
        {
            base.CheckFileStart(filepath);
            string type = FilenameParser.GetFileType(filepath);
            if(type == "Patients")
            {
                // Don't show a message if only other files scanned
                _patientFileCount++;
            }
            // Duplicates are skipped, so the list's Count equals the number of distinct systems.
            string src = FilenameParser.GetSourceSystem(filepath);
            if(!_sourceSystems.Contains(src))
            {
                _sourceSystems.Add(src);
            }
        }

        public override bool IsApplicable(string filetype)
        {
            return (filetype == "Patients" || filetype == "Cases");
        }

        /// <summary>
        /// Example: a Patients file and a Cases file from one system give one entry and pass; a
        /// second system in either file type gives two entries and fails; Cases files alone give a
        /// skip.
        /// </summary>
        public override void TestEnd()
        {
            if (_patientFileCount == 0)
            {
                // No Patients files found, skip test
                Result.AddResultDetail("(All Files)", ResultType.Skipped, "Skipping as no patients files were scanned.");
            }
            else if (_sourceSystems.Count > 1)
            {
                // More than one source system found for Patients/Cases
                Result.AddResultDetail("(All Files)", ResultType.Failed, "Multiple source systems should not be used for patients and cases within a single instance.");
            }
            else
            {
                // Single source system found
                Result.AddResultDetail("(All Files)", ResultType.Passed, null);
            }
            // Called last so the result finishes running only after the single whole-run detail
            // has been added.
            base.TestEnd();
        }
    }

    #endregion
}
