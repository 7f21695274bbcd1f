/*
 * Supplies TestMatchedId with the column Case_ID, the parent type Cases and the child type
 * StaffTracking.
 */
namespace BraroNex.Logic
{
	public class StaffTrackingMatchedId : TestMatchedId
	{
		public override TestCategory Category
		{
			get { return TestCategory.StaffTracking; }
		}

		internal override string MatchedColumn
		{
			get { return "Case_ID"; }
		}

		internal override string ParentType
		{
			get { return "Cases"; }
		}

		internal override string ChildType
		{
			get { return "StaffTracking"; }
		}
	}
}
