/*
 * Declares the two checks run on HospitalMortality files: the inherited column-specification test
 * and a pair test over Reference_Date and Days_within_Reference_Date.
 */
namespace BraroNex.Logic
{
    #region MortalityTest

    public class MortalityMetadataTest : TestMetadata
    {
        public override string Name { get { return "Hospital mortality file matches column specification"; } }
        public override TestCategory Category { get { return TestCategory.HospitalMortality; } }

        public override bool IsApplicable(string filetype)
        {
            return filetype == "HospitalMortality";
        }
    }

    /// <summary>
    /// Pairs a date with a day count rather than an ID with a name, unlike the other pair tests.
    /// </summary>
    public class MortalityRefDatePairTest : TestColumnPair
    {
        public override string Name { get { return "Reference Date and Days within Reference Date are NULL at the same time"; } }
        public override TestCategory Category { get { return TestCategory.HospitalMortality; } }
        internal override string ColumnA { get { return "Reference_Date"; } }
        internal override string ColumnB { get { return "Days_within_Reference_Date"; } }

        public override bool IsApplicable(string filetype)
        {
            return filetype == "HospitalMortality";
        }
    }

    #endregion
}
