/*
 * Supplies TestMatchedId with the column Obs_ID, the parent type PeriopObservations and the child
 * type PeriopObservationDetails.
 */
namespace BraroNex.Logic
{
	public class ObsDetailsMatchedId : TestMatchedId
	{
		public override TestCategory Category
		{
			get { return TestCategory.PeriopObservationDetails; }
		}

		internal override string MatchedColumn
		{
			get { return "Obs_ID"; }
		}

		internal override string ParentType
		{
			get { return "PeriopObservations"; }
		}

		internal override string ChildType
		{
			get { return "PeriopObservationDetails"; }
		}
	}
}
