/*
 * Tests the target-date checks. In single-date files the date comes from the file label; in
 * multi-date files it comes from each row's leading column. Dates written month-first must parse
 * the same under a day-first culture.
 */
using BraroNex.Logic;
using System;
using System.Globalization;
using System.Linq;
using Xunit;

namespace BraroNex.Tests
{
    public class TargetDateTests
    {
        [Fact]
        public void CaseTimeMatchesTheLabelDateOrTheTargetDateColumn()
        {
            var single = Runner.Write("Cases_V1_SRC_20240305_20240306.csv",
                "C1,P1,03/05/2024 14:30,,,,,,,,",
                "C2,P2,03/04/2024 23:59,,,,,,,,");
            var multi = Runner.Write("Cases_V1_SRC_T-4_20240306.csv",
                "03/04/2024,C3,P3,03/04/2024 08:00,,,,,,,,",
                "03/05/2024,C4,P4,03/04/2024 08:00,,,,,,,,");
            var check = Runner.Run(single, multi).Get<CasesTargetDateMatch>();

            // Only the row part before the colon is compared. In the single-date file 23:59 on the
            // previous day still fails, so only the date counts; in the multi-date file row 1
            // matches its own target date 03/04, while row 2's target date 03/05 does not.
            Assert.Equal(new[] { "Row 2" }, check.For(single).Details.Select(d => d.Message.Split(':')[0]));
            Assert.Equal(new[] { "Row 2" }, check.For(multi).Details.Select(d => d.Message.Split(':')[0]));
            Assert.Equal(ResultType.Failed, check.Result.Type);
        }

        [Fact]
        public void UsDatesReadTheSameOnADayFirstMachine()
        {
            var culture = CultureInfo.CurrentCulture;
            // en-GB reads dates day-first, so 03/12/2024 would be 3 December; the sign-in and
            // infusion rows also cross midnight, from 23:00 to 01:00.
            CultureInfo.CurrentCulture = CultureInfo.CreateSpecificCulture("en-GB");
            try
            {
                var cases = Runner.Write("Cases_V1_SRC_20240305_20240306.csv", "C1,P1,03/05/2024 14:30,R1,Room 1,RT1,OR,A1,Inpatient,S1,Surgery");
                var staff = Runner.Write("StaffTracking_V1_SRC_20240312_20240314.csv", "C1,03/12/2024 23:00,03/13/2024 01:00");
                var admin = Runner.Write("PeriopAdministrations_V1_SRC_20240312_20240314.csv", "A1,C1,PH1,Intraop,RT1,IV,2.5,1,03/12/2024 23:00,03/13/2024 01:00");
                var tests = Runner.Run(cases, staff, admin);

                Assert.Equal(ResultType.Passed, tests.Get<CasesTargetDateMatch>().Result.Type);
                Assert.Equal(ResultType.Passed, tests.Get<StaffTrackingMetadataTest>().Result.Type);
                Assert.Equal(ResultType.Passed, tests.Get<StaffTrackingValidDurationTest>().Result.Type);
                Assert.Equal(ResultType.Passed, tests.Get<AdminValidInfusionDurationTest>().Result.Type);
            }
            finally
            {
                // CurrentCulture belongs to the thread, so it is restored even on failure to keep
                // later tests on this thread unaffected.
                CultureInfo.CurrentCulture = culture;
            }
        }

        [Fact]
        public void DiagnosesProFeeRowsMatchServiceStartAndDischargeRowsMatchAdmission()
        {
            // The label date is 03/05. Row 1's second date is 03/04, and it is the only pro-fee
            // failure; row 3, whose second date is 03/05, passes. The discharge check passes, with
            // row 2's first date matching 03/05.
            var file = Runner.Write("Diagnoses_V1_SRC_20240305_20240306.csv",
                "P1,M1,03/05/2024,03/04/2024,Surgery Pro-Fee Billing,I10",
                "P2,M2,03/05/2024,03/04/2024,Hospital Discharge,I10",
                "P3,M3,03/01/2024,03/05/2024,Professional Fee,I10");
            var tests = Runner.Run(file);

            var proFee = tests.Get<DiagnosesProFeeTargetDateMatchTest>().For(file);
            Assert.Equal(ResultType.Failed, proFee.Result);
            Assert.StartsWith("Row 1: ", Assert.Single(proFee.Details).Message);
            var discharge = tests.Get<DiagnosesDischargeTargetDateMatchTest>().For(file);
            Assert.Equal(ResultType.Passed, discharge.Result);
        }

        [Fact]
        public void WeekdayWithFewerThanFiveDistinctPatientsWarns()
        {
            // 03/05/2024 (a Tuesday) gets five distinct patients. 03/06 (a Wednesday) has only P1
            // and a row with no patient ID, so it is the one date flagged. 03/09 is a Saturday and
            // is not flagged despite its single patient.
            var rows = Enumerable.Range(1, 5).Select(i => $"03/05/2024,P{i},M{i},03/05/2024,03/05/2024,Hospital,I10")
                .Concat(new[]
                {
                    "03/06/2024,P1,M1,03/06/2024,03/06/2024,Hospital,I10",
                    "03/06/2024,,M2,03/06/2024,03/06/2024,Hospital,I10",
                    "03/09/2024,P1,M1,03/09/2024,03/09/2024,Hospital,I10"
                });
            var file = Runner.Write("Diagnoses_V1_SRC_T-1_20240310.csv", rows.ToArray());
            var result = Runner.Run(file).Get<DiagnosesTargetDateCompleteTest>().For(file);

            Assert.Equal(ResultType.Warning, result.Result);
            // The expected date is formatted with ToShortDateString, so it follows the current
            // culture.
            Assert.Equal($"Target Date {new DateTime(2024, 3, 6).ToShortDateString()} appears incomplete.", Assert.Single(result.Details).Message);
        }
    }
}
