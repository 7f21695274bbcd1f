/*
 * Tests domain rules for administrations (bolus and infusion shares, missing values, infusion
 * durations), staff sign-in and sign-out times, and patient MRNs and source systems.
 */
using BraroNex.Logic;
using System.Linq;
using Xunit;

namespace BraroNex.Tests
{
    public class DomainTests
    {
        /// <summary>
        /// Row i gets the ID A{i} and fixed middle fields; each string supplies the value, infusion
        /// flag, start and end columns.
        /// </summary>
        private static string Admin(string name, params string[] valueInfusionStartEnd)
        {
            return Runner.Write(name, valueInfusionStartEnd.Select((s, i) => $"A{i},C1,PH1,Intraop,RT1,IV," + s).ToArray());
        }

        [Fact]
        public void AdministrationsAreJudgedOnBolusesInfusionsDosesAndDurations()
        {
            // Twenty rows: the 15 boluses plus row 16 make boluses 16 of 20 (80%) and infusions 4
            // of 20 (20%), both on the expected side of 50%. Row 16 lacks a value, which fails the
            // value check. The flags 1, Y, true and yes all mark infusions, and of those only row
            // 17 has a valid duration.
            var rows = Enumerable.Repeat("2.5,0,,", 15).Concat(new[]
            {
                ",0,,",
                "2.5,1,03/05/2024 10:00,03/05/2024 11:00",
                "2.5,Y,03/05/2024 11:00,03/05/2024 11:00",
                "2.5,true,03/05/2024 11:00,",
                "2.5,yes,soon,03/05/2024 10:00"
            });
            var mixed = Admin("PeriopAdministrations_V1_SRC_20240305_20240306.csv", rows.ToArray());
            var tests = Runner.Run(mixed);

            Assert.Equal(ResultType.Passed, tests.Get<AdminHasBolusesTest>().Result.Type);
            Assert.Equal(ResultType.Passed, tests.Get<AdminHasInfusionsTest>().Result.Type);
            Assert.Equal(ResultType.Failed, tests.Get<AdminHasValueTest>().Result.Type);
            // Splitting at " (" drops any trailing parenthesized text, so only the row and the
            // reason are compared.
            Assert.Equal(new[] { "Row 18: Infusion has an invalid duration", "Row 19: Infusion did not have a valid end time", "Row 20: Infusion did not have a valid start time" },
                tests.Get<AdminValidInfusionDurationTest>().For(mixed).Details.Select(d => d.Message.Split(" (")[0]));

            // A single infusion makes boluses 0% and infusions 100%, so both share checks report
            // under "(All Files)".
            var infusions = Admin("PeriopAdministrations_V1_SRC_20240306_20240307.csv", "2.5,1,03/06/2024 10:00,03/06/2024 11:00");
            tests = Runner.Run(infusions);
            Assert.EndsWith("(expected to be over 50%)", tests.Get<AdminHasBolusesTest>().For("(All Files)").Details.Single().Message);
            Assert.EndsWith("(expected to be under 50%)", tests.Get<AdminHasInfusionsTest>().For("(All Files)").Details.Single().Message);
            Assert.Equal(ResultType.Passed, tests.Get<AdminHasValueTest>().Result.Type);
            Assert.Equal(ResultType.Passed, tests.Get<AdminValidInfusionDurationTest>().Result.Type);

            // One bolus out of two is exactly 50%, which is not over 50%, so the check warns.
            var half = Admin("PeriopAdministrations_V1_SRC_20240307_20240308.csv", "2.5,0,,", "2.5,1,03/07/2024 10:00,03/07/2024 11:00");
            Assert.Equal(ResultType.Warning, Runner.Run(half).Get<AdminHasBolusesTest>().Result.Type);
        }

        [Fact]
        public void SignOutMustFollowSignIn()
        {
            // Row 4 has no sign-out time and is not reported; only the equal times in row 2 and
            // the unparseable sign-in in row 3 are.
            var file = Runner.Write("StaffTracking_V1_SRC_20240305_20240306.csv",
                "C1,03/05/2024 08:00,03/05/2024 12:00",
                "C1,03/05/2024 12:00,03/05/2024 12:00",
                "C1,later,03/05/2024 08:00",
                "C1,03/05/2024 08:00,");
            var result = Runner.Run(file).Get<StaffTrackingValidDurationTest>().For(file);

            Assert.Equal(new[] { "Row 2: Sign out time is not after sign in time", "Row 3: Unable to parse value in Sign_In_Time (later)" },
                result.Details.Select(d => d.Message));
        }

        [Fact]
        public void PatientsNeedNumericMrnsAndOneSourceSystemWithCases()
        {
            // A1002 is the only non-numeric MRN. The Cases file names source OTHER against the
            // Patients file's SRC, so the single-source check fails when both are run; with Cases
            // alone the check is Skipped.
            var patients = Runner.Write("Patients_V1_SRC_20240305_20240306.csv", "P1,1001,,,,", "P2,A1002,,,,");
            var cases = Runner.Write("Cases_V1_OTHER_20240305_20240306.csv", "C1,P1,03/05/2024 10:00,,,,,,,,");
            var tests = Runner.Run(patients);

            Assert.Equal((ResultType.Warning, "Row 2: Found a MRN with non-numeric characters (A1002)"),
                (tests.Get<PatientsNumericMrnTest>().Result.Type, tests.Get<PatientsNumericMrnTest>().For(patients).Details.Single().Message));
            Assert.Equal(ResultType.Passed, tests.Get<PatientsSingleSourceSystem>().Result.Type);
            Assert.Equal(ResultType.Failed, Runner.Run(patients, cases).Get<PatientsSingleSourceSystem>().Result.Type);
            Assert.Equal(ResultType.Skipped, Runner.Run(cases).Get<PatientsSingleSourceSystem>().Result.Type);
        }
    }
}
