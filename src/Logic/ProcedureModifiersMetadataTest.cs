/*
 * Restricts the TestMetadata column-specification check to files whose type is exactly
 * ProcedureModifiers.
 */
namespace BraroNex.Logic
{
	public class ProcedureModifiersMetadataTest : TestMetadata
	{
		public override string Name { get { return "ProcedureModifiers file matches column specification"; } }

		public override TestCategory Category
		{
			get { return TestCategory.ProcedureModifiers; }
		}

		public override bool IsApplicable(string filetype)
		{
			return filetype == "ProcedureModifiers";
		}
	}
}
