/*
 * Applies the TestMetadata column-specification check only to files whose type is exactly
 * PeriopObservationDetails, under that category.
 */
using BraroNex.Helpers;

namespace BraroNex.Logic
{
	public class ObsDetailsMetadataTest : TestMetadata
	{
		public override string Name { get { return "PeriopObservationDetails file matches column specification"; } }

		public override TestCategory Category
		{
			get { return TestCategory.PeriopObservationDetails; }
		}

		public override bool IsApplicable(string filetype)
		{
			return filetype == "PeriopObservationDetails";
		}
	}
}
