/*
 * Tests two kinds of column rules, treating NULL as empty. In a pair check, both fields must be
 * filled or both empty; in an either-or check, at least one of the two fields must be filled.
 */
using BraroNex.Logic;
using System.Linq;
using Xunit;

namespace BraroNex.Tests
{
    public class ColumnTests
    {
        [Fact]
        public void PairFailsWhenOnlyOneOfItIsEmpty()
        {
            // Row 1 has a Room_ID without a Room_Name and is the only mismatch; in row 2, NULL and
            // a blank both count as empty, so that pair agrees.
            var file = Runner.Write("Cases_V1_SRC_20240305_20240306.csv",
                "C1,P1,03/05/2024 10:00,R1,,,,,,,",
                "C2,P1,03/05/2024 10:00,NULL,,,,,,,",
                "C3,P1,03/05/2024 10:00,R1,Room 1,,,,,,");
            var result = Runner.Run(file).Get<CasesRoomPairTest>().For(file);

            Assert.Equal((ResultType.Failed, "Row 1: NULL mismatch between Room_ID and Room_Name"), (result.Result, result.Details.Single().Message));
        }

        [Fact]
        public void EitherColumnFailsWhenBothAreEmpty()
        {
            // Only row 1 lacks both IDs; row 3 has one of its two dates, which satisfies the date
            // check.
            var file = Runner.Write("Payers_V1_SRC_20240305_20240306.csv",
                ",,03/05/2024,03/05/2024",
                "P1,NULL,03/05/2024,03/05/2024",
                ",1001,03/05/2024,");
            var tests = Runner.Run(file);

            var patient = tests.Get<PayersEitherPatientIdTest>().For(file);
            Assert.Equal((ResultType.Failed, "Row 1: Both Patient_ID and Medical_Record_Number are null where at least one must be populated"),
                (patient.Result, patient.Details.Single().Message));
            Assert.Equal(ResultType.Passed, tests.Get<PayersEitherDateTest>().For(file).Result);
        }
    }
}
