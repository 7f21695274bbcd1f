/*
 * Restricts the TestMetadata column-specification check to files whose type is exactly
 * StaffTracking.
 */
namespace BraroNex.Logic
{
	public class StaffTrackingMetadataTest : TestMetadata
	{
		public override string Name { get { return "StaffTracking file matches column specification"; } }

		public override TestCategory Category
		{
			get { return TestCategory.StaffTracking; }
		}

		public override bool IsApplicable(string filetype)
		{
			return filetype == "StaffTracking";
		}
	}
}
