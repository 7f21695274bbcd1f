/*
 * Warns when boluses make up half or fewer of the rows in PeriopAdministrations files.
 * CheckFileStart locates the Was_Infusion column for each file, and CheckFileRow counts rows and
 * the rows whose value reads as false. The counters are not cleared between files, so TestEnd
 * reports one ratio across all files under "(All Files)". Reset zeroes the counters between runs.
 */
using BraroNex.Helpers;
using System;

namespace BraroNex.Logic
{
	public class AdminHasBolusesTest : Test
	{
		private int _infusionColumnIndex;
		private int _bolusCount;
		private int _rowCount;

		public override string Name
		{
			get { return "Boluses are present"; }
		}

		public override string Description
		{
			get { return "A large percentage of all administrations should be boluses."; }
		}

		public override TestCategory Category
		{
			get { return TestCategory.PeriopAdministrations; }
		}

		public override bool IsApplicable(string filetype)
		{
			return filetype == "PeriopAdministrations";
		}

		public override void CheckFileStart(string filepath)
		{
			base.CheckFileStart(filepath);

			var filetype = FilenameParser.GetFileType(filepath);
			_infusionColumnIndex = _currentSpecFormat.GetColumnOrdinal(filetype, "Was_Infusion");
		}

		public override void CheckFileRow(string filepath, int rowNumber, string row, string[] columns)
		{
			if (IsIndexOutOfRange(columns, _infusionColumnIndex, rowNumber)) return;

			string isInfusion = columns[_infusionColumnIndex];
			_rowCount++;
			// A null from GetBoolean, meaning unrecognised text, does not equal false, so such
			// rows count toward the total but not as boluses.
			if (ColumnValueHelper.GetBoolean(isInfusion) == false)
			{
				_bolusCount++;
			}
		}

		public override void Reset()
		{
			base.Reset();
			_bolusCount = 0;
			_rowCount = 0;
		}

		public override void TestEnd()
		{
			// With no counted rows the ratio would divide by zero, so the result is Skipped
			// instead.
			if (_rowCount == 0)
			{
				Result.AddResultDetail("(All Files)", ResultType.Skipped, "No rows tested");
			}
			else
			{
				double ratio = _bolusCount * 1.0 / _rowCount;
				ResultType rs = ResultType.Passed;
				string note = "";
				// The bound is inclusive: 50 boluses in 100 rows gives 0.5, which already warns.
				if (ratio <= 0.5)
				{
					rs = ResultType.Warning;
					note = "(expected to be over 50%)";
				}
				Result.AddResultDetail("(All Files)", rs, String.Format("{0:P1} of all rows are labeled as boluses " + note, ratio));
			}

			base.TestEnd();
		}
	}
}
