/*
 * Runs TestUniqueId on the Obs_Detail_ID column, only for files whose type matches
 * PeriopObservationDetails exactly, case included.
 */
namespace BraroNex.Logic
{
	public class ObsDetailsUniqueId : TestUniqueId
	{
		public override string Name
		{
			get { return "Obs Detail ID is unique"; }
		}

		public override TestCategory Category
		{
			get { return TestCategory.PeriopObservationDetails; }
		}

		internal override string UniqueColumn
		{
			get { return "Obs_Detail_ID"; }
		}

		public override bool IsApplicable(string filetype)
		{
			return filetype == "PeriopObservationDetails";
		}
	}
}
