/*
 * Restricts the TestMetadata column-specification check to files whose type is exactly
 * PeriopObservations.
 */
namespace BraroNex.Logic
{
	public class ObsMetadataTest : TestMetadata
	{
		public override string Name { get { return "PeriopObservations file matches column specification"; } }

		public override TestCategory Category
		{
			get { return TestCategory.PeriopObservations; }
		}

		public override bool IsApplicable(string filetype)
		{
			return filetype == "PeriopObservations";
		}
	}
}
