/*
 * Restricts the TestMetadata column-specification check to files whose type is exactly Procedures.
 */
namespace BraroNex.Logic
{
	public class ProceduresMetadataTest : TestMetadata
	{
		public override string Name { get { return "Procedures file matches column specification"; } }

		public override TestCategory Category
		{
			get { return TestCategory.Procedures; }
		}

		public override bool IsApplicable(string filetype)
		{
			return filetype == "Procedures";
		}
	}
}
