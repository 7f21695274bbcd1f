/*
 * Tests the procedure code checks and the diagnosis billing-source checks. Each Procedures file is
 * judged on how many of its codes the bundled lists hold, and a second check looks only at
 * professional-fee rows. The billing-source share is counted across every file of the run.
 */
using BraroNex.Logic;
using System.Linq;
using Xunit;

namespace BraroNex.Tests
{
    public class CodeTests
    {
        /// <summary>
        /// Builds a Procedures file whose rows share fixed leading fields and differ only in the
        /// trailing source and code pair; the label argument becomes the file's target date.
        /// </summary>
        private static string Procedures(string label, params string[] sourceAndCode)
        {
            return Runner.Write($"Procedures_V1_SRC_{label}_20240306.csv",
                sourceAndCode.Select(s => "P1,1001,03/05/2024,03/05/2024," + s).ToArray());
        }

        [Fact]
        public void CodesAreMatchedPerFileAgainstTheBundledListsAndTheSourceFilter()
        {
            var most = Procedures("20240305", "Pro Fee,44970", "Hospital,0DTJ4ZZ", "Hospital,47.01", "Pro Fee,99999");
            var few = Procedures("20240306", "Pro Fee,44970", "Hospital,99999", "Hospital,99998", "Hospital,99997");
            // A file with no Pro Fee rows gives the pro-fee check nothing to test, so that check
            // reports Skipped for it rather than Failed.
            var none = Procedures("20240307", "Hospital,99999");
            var tests = Runner.Run(most, few, none);

            var all = tests.Get<ProceduresStandardCodesTest>();
            Assert.Equal(new[] { ResultType.Passed, ResultType.Warning, ResultType.Failed },
                new[] { most, few, none }.Select(f => all.For(f).Result));
            var proFee = tests.Get<ProceduresStandardProFeeCodesTest>();
            Assert.Equal(new[] { ResultType.Passed, ResultType.Passed, ResultType.Skipped },
                new[] { most, few, none }.Select(f => proFee.For(f).Result));
            Assert.Equal("No rows tested", proFee.For(none).Details.Single().Message);
        }

        [Fact]
        public void BillingSourceShareIsCountedAcrossAllFiles()
        {
            var discharge = Runner.Write("Diagnoses_V1_SRC_20240305_20240306.csv",
                Enumerable.Repeat("P1,1001,03/05/2024,03/05/2024,Hospital,I10", 20).ToArray());
            // Twenty Hospital rows plus one pro-fee row means 1 of 21 rows is pro-fee; the share
            // check reports its warning once, under the "(All Files)" pseudo-file.
            var proFee = Runner.Write("Diagnoses_V1_SRC_20240306_20240307.csv", "P1,1001,03/06/2024,03/06/2024,Surgery Pro-Fee Billing,I10");
            var tests = Runner.Run(discharge, proFee);

            var proFeeShare = tests.Get<DiagnosesProFeeSourceTest>().For("(All Files)");
            Assert.Equal(ResultType.Warning, proFeeShare.Result);
            Assert.EndsWith(" of all rows are labeled as professional fee.", proFeeShare.Details.Single().Message);
            Assert.Equal(ResultType.Passed, tests.Get<DiagnosesDischargeSourceTest>().Result.Type);
        }
    }
}
