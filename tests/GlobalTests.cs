/*
 * Tests checks that apply to every file: the parts of the file name, the pull date against the
 * last write time, a header row, file size, the number of target dates in a multi-date file, and
 * whether each required file type is present.
 */
using BraroNex.Logic;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace BraroNex.Tests
{
    public class GlobalTests
    {
        /// <summary>
        /// A complete 11-field Cases row that passes the schema, so file-level checks are judged
        /// without row faults.
        /// </summary>
        private const string CasesRow = "C1,P1,03/05/2024 10:00,R1,Room 1,RT1,OR,A1,Inpatient,S1,Surgery";

        /// <summary>
        /// Fixed order of the seven name checks; the expected list below mirrors this order entry
        /// by entry.
        /// </summary>
        private static IEnumerable<Test> NameChecks(List<Test> tests)
        {
            return new Test[]
            {
                tests.Get<FilenameTemplateTest>(), tests.Get<FilenameExtensionTest>(), tests.Get<ValidVersionTest>(),
                tests.Get<ValidFileTypeTest>(), tests.Get<FilenamePullDateFormatTest>(), tests.Get<SourceSystemLengthTest>(),
                tests.Get<OutdatedFileLabelTest>()
            };
        }

        [Fact]
        public void FileNameChecksPassAGoodNameAndReportEachFault()
        {
            var good = Runner.Write("Cases_V1_SRC_20240305_20240306.csv", CasesRow);
            Assert.All(NameChecks(Runner.Run(good)), check => Assert.Equal(ResultType.Passed, check.Result.Type));

            // One name with a fault for each check except the template: wrong type, version V2, a
            // 51-character source system, an old-style label, a non-numeric pull date and a .txt
            // extension.
            var bad = Runner.Write("Casez_V2_" + new string('S', 51) + "_20000105_2024130X.txt", CasesRow);
            var sixParts = Runner.Write("Cases_V1_SRC_T_4_20240306.csv", CasesRow);
            // The double underscore adds an empty part, which makes the template check fail.
            var emptyPart = Runner.Write("Cases_V1_SRC__T-4_20240306.csv", CasesRow);
            // Only two parts, so the pull date check finds no pull date and reports the name as
            // incomplete.
            var tooShort = Runner.Write("Cases_V1.csv", CasesRow);
            var tests = Runner.Run(bad, sixParts, emptyPart, tooShort);

            var expected = new (ResultType, string)[]
            {
                (ResultType.Passed, null),
                (ResultType.Failed, "Files should end in .csv"),
                (ResultType.Failed, "V2 is not an acceptable specification version"),
                (ResultType.Failed, "Casez is not a valid file type"),
                (ResultType.Failed, "Pull date (2024130X) contains non - numeric characters."),
                (ResultType.Failed, $"The specified source system {new string('S', 51)} is too long."),
                (ResultType.Warning, "The file label 20000105 appears to be using an older convention.")
            };
            // Assert.Single requires each of the seven checks to report exactly one detail for the
            // bad name, including the template check, which passes with no message.
            Assert.Equal(expected, NameChecks(tests).Select(c => Assert.Single(c.For(bad).Details)).Select(d => (d.Result, d.Message)));
            Assert.Equal("The filename should contain 5 elements separated by 4 underscores. 6 elements and 5 underscores were detected.",
                tests.Get<FilenameTemplateTest>().For(sixParts).Details.Single().Message);
            Assert.Equal(ResultType.Failed, tests.Get<FilenameTemplateTest>().For(emptyPart).Result);

            var shortResult = Assert.Single(tests.Get<FilenamePullDateFormatTest>().For(tooShort).Details);
            Assert.Equal((ResultType.Failed, "Filename is not complete"), (shortResult.Result, shortResult.Message));
        }

        [Fact]
        public void PullDateIsComparedWithTheDayTheFileWasLastWritten()
        {
            var same = Runner.Write("Cases_V1_SRC_20240305_20240306.csv", CasesRow);
            // Last write times are set in local time: 23:00 on the pull date matches, while 01:00
            // the next day does not, so the match goes by calendar day, not by hours elapsed.
            File.SetLastWriteTime(same, new DateTime(2024, 3, 6, 23, 0, 0));
            var other = Runner.Write("Labs_V1_SRC_20240305_20240306.csv", "L1,P1,U1,mg/dL");
            File.SetLastWriteTime(other, new DateTime(2024, 3, 7, 1, 0, 0));
            var check = Runner.Run(same, other).Get<PullDateMatchesFileModifiedTest>();

            Assert.Equal(ResultType.Passed, check.For(same).Result);
            Assert.Equal("Pull date 20240306 does not match the last modified date 03/07/2024", Assert.Single(check.For(other).Details).Message);
            // A pull date mismatch lowers the whole check only to Warning.
            Assert.Equal(ResultType.Warning, check.Result.Type);
        }

        [Fact]
        public void HeaderRowFailsAndDataRowPasses()
        {
            var header = Runner.Write("Labs_V1_SRC_20240305_20240306.csv", "Lab_ID,patient_id,Unit_ID,Unit_Name", "L1,P1,U1,mg/dL");
            var data = Runner.Write("Cases_V1_SRC_20240305_20240306.csv", CasesRow);
            var check = Runner.Run(header, data).Get<NoHeaderRowTest>();

            Assert.Equal("4 fields in the first row were matched to the column names, likely indicating a header row",
                Assert.Single(check.For(header).Details).Message);
            Assert.Equal(ResultType.Passed, check.For(data).Result);
        }

        [Fact]
        public void FileOver2GBFails()
        {
            var small = Runner.Write("Cases_V1_SRC_20240305_20240306.csv", CasesRow);
            Assert.Equal(ResultType.Passed, Runner.Run(small).Get<NoLargeFileTest>().Result.Type);

            // The file is written empty, then extended to int.MaxValue + 1 bytes (2,147,483,648),
            // one byte past the largest int.
            var big = Runner.Write("Labs_V1_SRC_20240305_20240306.csv");
            try
            {
                using (var fs = File.OpenWrite(big)) fs.SetLength(int.MaxValue + 1L);
                // The check is driven directly instead of through Runner.Run, which would read
                // every line of the 2 GB file; here no rows are passed to it.
                var check = new NoLargeFileTest();
                check.TestStart();
                check.CheckFileStart(big);
                check.TestEnd();
                Assert.Equal((ResultType.Failed, "File is too large"), (check.Result.Type, check.For(big).Details.Single().Message));
            }
            finally
            {
                // Deleting in finally removes the large file even when an assertion fails.
                File.Delete(big);
            }
        }

        [Fact]
        public void MultiDateFileWithMoreThan31TargetDatesFails()
        {
            var single = Runner.Write("Cases_V1_SRC_20240305_20240306.csv", CasesRow);
            // Thirty-two consecutive dates from 01/01/2024 go in the leading target-date column of
            // the multi-date format, one over the 31 allowed.
            var rows = Enumerable.Range(0, 32).Select(i => new DateTime(2024, 1, 1).AddDays(i).ToString("MM/dd/yyyy") + ",C" + i + ",P1,01/01/2024 10:00,,,,,,,,");
            var multi = Runner.Write("Cases_V1_SRC_T-32_20240306.csv", rows.ToArray());
            var check = Runner.Run(single, multi).Get<OneMonthLimitTest>();

            Assert.Equal((ResultType.Passed, "File contained 1 target dates"), (check.For(single).Result, check.For(single).Details.Single().Message));
            Assert.Equal((ResultType.Failed, "File contained 32 target dates"), (check.For(multi).Result, check.For(multi).Details.Single().Message));
        }

        [Fact]
        public void RequiredFileSetReportsMissingTypesAndSkipsASingleFile()
        {
            var cases = Runner.Write("Cases_V1_SRC_20240305_20240306.csv", CasesRow);
            var patients = Runner.Write("Patients_V1_SRC_20240305_20240306.csv", "P1,1001,,,,");
            var check = Runner.Run(cases, patients).Get<RequiredFileSetTest>();

            Assert.Equal(ResultType.Failed, check.Result.Type);
            Assert.Equal(ResultType.Passed, check.For("Cases").Result);
            Assert.Equal("No Labs files found", check.For("Labs").Details.Single().Message);
            // FileResults holds 11 entries here, reported under file-type names such as "Cases"
            // and "Labs" rather than under file names.
            Assert.Equal(11, check.Result.FileResults.Count);

            // With a single file in the run, the file-set check is Skipped.
            Assert.Equal(ResultType.Skipped, Runner.Run(cases).Get<RequiredFileSetTest>().Result.Type);
        }
    }
}
