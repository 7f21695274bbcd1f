/*
 * Checks that infusions form a small but real share of PeriopAdministrations rows. The
 * Was_Infusion column is located for each file, and rows and true values are counted across all
 * files. TestEnd then records one result under "(All Files)". Reset zeroes the counters so a new
 * run does not add to the previous totals.
 */
using BraroNex.Helpers;
using System;

namespace BraroNex.Logic
{
	public class AdminHasInfusionsTest : Test
	{
		private int _infusionColumnIndex;
		private int _infusionCount;
		private int _rowCount;

		public override string Name
		{
			get { return "Infusions are present"; }
		}

		public override string Description
		{
			get { return "A small percentage of all administrations should be infusions."; }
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

			string filetype = FilenameParser.GetFileType(filepath);
			_infusionColumnIndex = _currentSpecFormat.GetColumnOrdinal(filetype, "Was_Infusion");
		}

		public override void CheckFileRow(string filepath, int rowNumber, string row, string[] columns)
		{
			if (IsIndexOutOfRange(columns, _infusionColumnIndex, rowNumber)) return;

			string isInfusion = columns[_infusionColumnIndex];
			_rowCount++;
			// Only a recognised true value counts; a null from unrecognised text does not.
			if (ColumnValueHelper.GetBoolean(isInfusion) == true)
			{
				_infusionCount++;
			}
		}

		public override void Reset()
		{
			base.Reset();
			_infusionCount = 0;
			_rowCount = 0;
		}

		public override void TestEnd()
		{
			// Skipping avoids dividing by a zero row count.
			if (_rowCount == 0)
			{
				Result.AddResultDetail("(All Files)", ResultType.Skipped, "No rows tested");
			}
			else
			{
				double ratio = _infusionCount * 1.0 / _rowCount;
				ResultType rs = ResultType.Passed;
				string note = "";
				// The passing range is 5% to 50% inclusive: 3 infusions in 100 rows (0.03) warns
				// low, 60 in 100 warns high, and exactly 0.05 or 0.5 passes.
				if (ratio < 0.05)
				{
					rs = ResultType.Warning;
					note = "(expected to be over 5%)";
				}
				else if (ratio > 0.5)
				{
					rs = ResultType.Warning;
					note = "(expected to be under 50%)";
				}
				Result.AddResultDetail("(All Files)", rs, String.Format("{0:P1} of all rows are labeled as infusions " + note, ratio));
			}

			base.TestEnd();
		}
	}
}
