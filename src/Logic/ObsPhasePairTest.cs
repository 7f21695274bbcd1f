/*
 * Configures TestColumnPair for PeriopObservations files with Phase_of_Care_ID and
 * Phase_of_Care_Name, whose test name says the two should be NULL at the same time.
 */
namespace BraroNex.Logic
{
	public class ObsPhasePairTest : TestColumnPair
	{
		public override string Name
		{
			get { return "Phase of Care ID / Name are NULL at the same time"; }
		}

		public override TestCategory Category
		{
			get { return TestCategory.PeriopObservations; }
		}

		internal override string ColumnA
		{
			get { return "Phase_of_Care_ID"; }
		}

		internal override string ColumnB
		{
			get { return "Phase_of_Care_Name"; }
		}

		public override bool IsApplicable(string filetype)
		{
			return filetype == "PeriopObservations";
		}
	}
}
