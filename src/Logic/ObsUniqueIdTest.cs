/*
 * Runs TestUniqueId on the Obs_ID column, only for files whose type is exactly PeriopObservations,
 * under that category.
 */
namespace BraroNex.Logic
{
	public class ObsUniqueIdTest : TestUniqueId
	{
		public override string Name
		{
			get { return "Obs ID is unique"; }
		}

		public override TestCategory Category
		{
			get { return TestCategory.PeriopObservations; }
		}

		internal override string UniqueColumn
		{
			get { return "Obs_ID"; }
		}

		public override bool IsApplicable(string filetype)
		{
			return filetype == "PeriopObservations";
		}
	}
}
