/*
 * Tests the ID checks. Case IDs must be unique within each file and across all files of a run.
 * Every case ID in an observations file must match a case in a Cases file of the same run.
 */
using BraroNex.Logic;
using System.Linq;
using Xunit;

namespace BraroNex.Tests
{
    public class IdTests
    {
        /// <summary>
        /// Writes a Cases file with one row per case ID; the other fields are fixed or empty.
        /// </summary>
        private static string Cases(string name, params string[] caseIds)
        {
            return Runner.Write(name, caseIds.Select(id => id + ",P1,03/05/2024 10:00,,,,,,,,").ToArray());
        }

        [Fact]
        public void DuplicateIdsFailWithinAndAcrossFiles()
        {
            var first = Cases("Cases_V1_SRC_20240305_20240306.csv", "C1", "C2", "C1");
            var second = Cases("Cases_V1_SRC_20240306_20240307.csv", "C2");
            var third = Cases("Cases_V1_SRC_20240307_20240308.csv", "C3");
            // Files run in the given order, so an ID is reported where it repeats, never at its
            // first appearance: row 3 of the first file, and row 1 of the second.
            var check = Runner.Run(first, second, third).Get<CasesUniqueIdTest>();

            Assert.Equal("Row 3; Duplicate ID found (C1)", check.For(first).Details.Single().Message);
            Assert.Equal("Row 1; Duplicate ID found (C2)", check.For(second).Details.Single().Message);
            Assert.Equal(ResultType.Passed, check.For(third).Result);
        }

        /// <summary>
        /// A null array leaves that file type out of the run, which drives the skip cases below.
        /// </summary>
        private static TestResults Matched(string[] caseIds, string[] obsCaseIds)
        {
            var files = new System.Collections.Generic.List<string>();
            if (caseIds != null) files.Add(Cases("Cases_V1_SRC_20240305_20240306.csv", caseIds));
            if (obsCaseIds != null)
                files.Add(Runner.Write("PeriopObservations_V1_SRC_20240305_20240306.csv",
                    obsCaseIds.Select((id, i) => $"O{i},{id},PH1,Intraop").ToArray()));
            return Runner.Run(files.ToArray()).Get<ObsMatchedId>().Result;
        }

        [Fact]
        public void ChildIdsAreMatchedToParentIdsAcrossTheRun()
        {
            var parents = new[] { "C1", "C2", "C3" };
            // A repeated C3 still passes; some unmatched IDs only warn, and no matches at all
            // fails.
            Assert.Equal(ResultType.Passed, Matched(parents, new[] { "C1", "C2", "C3", "C3" }).Type);
            Assert.Equal(ResultType.Warning, Matched(parents, new[] { "C1", "X1" }).Type);
            Assert.Equal(ResultType.Failed, Matched(parents, new[] { "X1" }).Type);

            var noChild = Matched(parents, null);
            Assert.Equal((ResultType.Skipped, "No child files included in test"), (noChild.Type, noChild.FileResults.Single().Details.Single().Message));
            var noParent = Matched(null, new[] { "C1" });
            Assert.Equal("No parent files included in test", noParent.FileResults.Single(f => f.Filename == "(All Files)").Details.Single().Message);
        }
    }
}
