/*
 * Tests the per-type schema checks: a correct row of each file type passes its TestMetadata check,
 * and one Cases file shows each kind of field fault with its wording and severity.
 */
using BraroNex.Logic;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace BraroNex.Tests
{
    public class MetadataTests
    {
        /// <summary>
        /// One valid row for each of the 13 file types, keyed by the type name that begins each
        /// file name.
        /// </summary>
        private static readonly Dictionary<string, string> GoodRows = new Dictionary<string, string>
        {
            { "Cases", "C1,P1,03/05/2024 10:00,R1,Room 1,RT1,OR,A1,Inpatient,S1,Surgery" },
            { "Patients", "P1,1001,R1,White,E1,Not Hispanic" },
            { "Labs", "L1,P1,U1,mg/dL" },
            { "PeriopObservations", "O1,C1,PH1,Intraop" },
            { "PeriopObservationDetails", "D1,O1" },
            { "PeriopAdministrations", "A1,C1,PH1,Intraop,RT1,IV,2.5,1,03/05/2024 10:00,03/05/2024 11:00" },
            { "StaffTracking", "C1,03/05/2024 08:00,03/05/2024 12:00" },
            { "Diagnoses", "P1,1001,03/05/2024,03/05/2024,Hospital,I10" },
            { "HospitalMortality", "03/05/2024,30" },
            { "Procedures", "P1,1001,03/05/2024,03/05/2024,Pro Fee,44970" },
            { "ProcedureModifiers", "P1,1001,03/05/2024,03/05/2024,Pro Fee,AA" },
            { "PatientCrosswalk", "1001" },
            { "Payers", "P1,1001,03/05/2024,03/05/2024" }
        };

        [Fact]
        public void CorrectFileOfEachTypeMatchesItsSpecification()
        {
            var files = GoodRows.Select(r => Runner.Write($"{r.Key}_V1_SRC_20240305_20240306.csv", r.Value)).ToList();
            // The multi-date format adds a leading target-date column, so the same Cases row
            // becomes 12 fields.
            files.Add(Runner.Write("Cases_V1_SRC_T-1_20240306.csv", "03/05/2024," + GoodRows["Cases"]));
            // Only checks deriving from TestMetadata are kept; each must pass for every file of
            // its type, including the multi-date Cases file.
            var checks = Runner.Run(files.ToArray()).OfType<TestMetadata>().ToList();

            // The run holds exactly as many TestMetadata checks as GoodRows has file types.
            Assert.Equal(GoodRows.Count, checks.Count);
            Assert.All(checks, check => Assert.Equal(ResultType.Passed, check.Result.Type));
        }

        [Fact]
        public void EachKindOfFieldFaultIsReported()
        {
            // Six rows, one fault each: too few columns, an unparseable Case_Time, a 51-character
            // Case_ID, NULL in the non-nullable Case_ID, a whitespace-only Room_ID and a quoted
            // Room_Name. A date without a time in Case_Time passes as a datetime.
            var file = Runner.Write("Cases_V1_SRC_20240305_20240306.csv",
                "C1,P1",
                "C2,P1,soon,,,,,,,,",
                new string('C', 51) + ",P1,03/05/2024,,,,,,,,",
                "NULL,P1,03/05/2024,,,,,,,,",
                "C5,P1,03/05/2024, ,Room 1,,,,,,",
                "C6,P1,03/05/2024,R1,\"Room 1\",,,,,,");
            // An 11-field row in a multi-date file is one short of the 12 fields that format
            // expects.
            var multi = Runner.Write("Cases_V1_SRC_T-1_20240306.csv", "C1,P1,03/05/2024,,,,,,,,");
            var tests = Runner.Run(file, multi);
            var check = tests.Get<CasesSchemaTest>();

            var expected = new (ResultType, string)[]
            {
                (ResultType.Failed, "Row 1: Incorrect number of columns (11 expected in single-date format, 2 found)"),
                (ResultType.Failed, "Row 2: Value found in Case_Time column could not be parsed into data type datetime. The value was soon"),
                (ResultType.Failed, "Row 3: Value found in Case_ID column exceeds the max allowed length of 50. The value was " + new string('C', 51)),
                (ResultType.Failed, "Row 4: No value found for non-nullable column Case_ID"),
                (ResultType.Warning, "Row 5: Value found in Room_ID column only contains whitespace. This is not the correct method to represent an empty value."),
                (ResultType.Warning, "Row 6: Value found in Room_Name column is surrounded by quotes. Unless part of the original value, wrapping fields in quotes is not desired.")
            };
            // Column-count, type, length and null faults fail, while whitespace and quotes only
            // warn.
            Assert.Equal(expected, check.For(file).Details.Select(d => (d.Result, d.Message)));
            Assert.Equal("Row 1: Incorrect number of columns (12 expected in multi-date format, 11 found)", check.For(multi).Details.Single().Message);
            // The whitespace-only Room_ID is blanked for the checks that follow, so the pair check sees it as empty.
            Assert.Contains(tests.Get<CasesRoomPairTest>().For(file).Details, d => d.Message == "Row 5: NULL mismatch between Room_ID and Room_Name");
        }
    }
}
