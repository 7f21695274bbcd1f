using System;
using System.Collections.Generic;
using System.Linq;
using BraroNex.Helpers;

namespace BraroNex.Logic
{
    public class RequiredFileSetTest : Test
    {
        //set of file types encountered during testing
        private HashSet<string> _typeSet;

        public override string Name => "Required file types are included";
        public override string Description => $"Checks to see if all necessary file types are present. " +
            $"While some file types are optional in most instances (e.g. PatientCrosswalk), most types are necessary to join CYVAVIK.";
        public override TestCategory Category => TestCategory.Global;
        private int _fileCount;



        //required by interface but not used for this particular test
        public override void CheckFileRow(string filepath, int rowNumber, string row, string[] columns)
        {
            // Work happens per file in CheckFileStart and once per run in TestEnd.
            ;
        }

        //resets and/or initializes required data for a new file
        public override void CheckFileStart(string filepath)
        {
            base.CheckFileStart(filepath);
            var type = FilenameParser.GetFileType(filepath);
            // Types are gathered across the whole run, so each type needs only one file anywhere
            // in the set.
            _typeSet.Add(type);
            _fileCount++;            
        }

        public override bool IsApplicable(string filetype)
        {
            return true;
        }

        //resets and/or initializes required data for a new complete operation
        public override void Reset()
        {
            base.Reset();
            _typeSet = new HashSet<string>();
            // Both fields are reset per run. TestEnd relies on _fileCount counting every file in
            // that run.
            _fileCount = 0;
        }

        //at the end of the test, checks to see if all necessary file types were included
        public override void TestEnd()
        {
            // A single file can't hold every type, so the check is reported as skipped rather than
            // failed.
            if (_fileCount == 1)
            {
                Result.AddResultDetail($"All files", ResultType.Skipped, "This test is skipped when testing a single file.");
            }
            else
            {
                //the optional PatientCrosswalk file type is not listed
                var projectTypes = new List<string> { "Cases", "Patients", "Diagnoses", "Labs", "PeriopAdministrations",
                    "PeriopObservations", "PeriopObservationDetails", "Procedures",  "ProcedureModifiers", 
                    "StaffTracking", "HospitalMortality" };
                // Sorting keeps the per-type results in alphabetical order.
                projectTypes.Sort();

                //for each file type, determines if the file has been detected
                foreach (var type in projectTypes)
                {
                    // Exact, case-sensitive match against the type as parsed from the file name.
                    if (!_typeSet.Contains(type))
                    {
                        Result.AddResultDetail(type, ResultType.Failed, $"No {type} files found");
                    }
                    else
                    {
                        Result.AddResultDetail(type, ResultType.Passed);
                    }
                }
            }
            base.TestEnd();
        }
    }
}
