/*
 * Tests how a check combines row details into file and run results. Failed outranks Warning,
 * Warning outranks Passed, and Passed outranks Skipped. Each file keeps at most ten detail
 * messages.
 */
using BraroNex.Logic;
using System.Linq;
using Xunit;

namespace BraroNex.Tests
{
    public class ResultsTests
    {
        private const string Good = "C1,P1,03/05/2024 10:00,,,,,,,,";

        [Fact]
        public void ResultsFollowFailedWarningPassedSkippedAndKeepTenMessagesAFile()
        {
            // Row 1 fails on its column count and row 2 only warns on whitespace; the failure
            // decides the file's result.
            var failed = Runner.Write("Cases_V1_SRC_20240301_20240306.csv", "C1,P1", "C2,P1,03/01/2024, ,,,,,,,");
            var warning = Runner.Write("Cases_V1_SRC_20240302_20240306.csv", "C3,P1,03/02/2024,\"R\",,,,,,,", Good);
            var passed = Runner.Write("Cases_V1_SRC_20240303_20240306.csv", Good);
            var skipped = Runner.Write("Labs_V1_SRC_20240303_20240306.csv", "L1,P1,U1,mg/dL");
            var many = Runner.Write("Cases_V1_SRC_20240304_20240306.csv", Enumerable.Repeat("C1,P1", 12).ToArray());
            // Ten warnings fill the ten kept messages before row 11 fails, yet the file still ends
            // Failed, so the result is tracked past the message cap.
            var lateFailure = Runner.Write("Cases_V1_SRC_20240305_20240306.csv", Enumerable.Repeat("C3,P1,03/05/2024,\"R\",,,,,,,", 10).Append("C1,P1").ToArray());

            var check = Runner.Run(failed, warning, passed, skipped, many, lateFailure).Get<CasesSchemaTest>();
            Assert.Equal(new[] { ResultType.Failed, ResultType.Warning, ResultType.Passed, ResultType.Skipped },
                new[] { failed, warning, passed, skipped }.Select(f => check.For(f).Result));
            Assert.Equal(ResultType.Failed, check.Result.Type);
            Assert.Equal(10, check.For(many).Details.Count);
            Assert.Equal(ResultType.Failed, check.For(lateFailure).Result);
            Assert.Equal(25, check.Result.DisplayedResults.Count);

            Assert.Equal(ResultType.Warning, Runner.Run(warning, passed, skipped).Get<CasesSchemaTest>().Result.Type);
            Assert.Equal(ResultType.Passed, Runner.Run(passed, skipped).Get<CasesSchemaTest>().Result.Type);
        }
    }
}
