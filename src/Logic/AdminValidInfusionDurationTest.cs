/*
 * Checks, row by row, that each infusion in a PeriopAdministrations file has parseable start and
 * end times, with the end strictly after the start. CheckFileStart finds the positions of
 * Dose_Start_Time, Dose_End_Time and Was_Infusion for each file. CheckFileRow records one Failed
 * detail per bad row against the file path. CheckFileEnd calls Result.PassIfEmpty for the file
 * before the base handling runs.
 */
using BraroNex.Helpers;
using System;

namespace BraroNex.Logic
{
	public class AdminValidInfusionDurationTest : Test
	{
		private int _startColumnIndex;
		private int _endColumnIndex;
		private int _infusionColumnIndex;

		public override string Name
		{
			get { return "Infusions have a valid duration"; }
		}

		public override string Description
		{
			get { return "Infusions should have both a start and a stop time, with a positive duration"; }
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
			_startColumnIndex = _currentSpecFormat.GetColumnOrdinal(filetype, "Dose_Start_Time");
			_endColumnIndex = _currentSpecFormat.GetColumnOrdinal(filetype, "Dose_End_Time");
			_infusionColumnIndex = _currentSpecFormat.GetColumnOrdinal(filetype, "Was_Infusion");
		}

		public override void CheckFileRow(string filepath, int rowNumber, string row, string[] columns)
		{
			// A row too short for any of the three columns is skipped before any column is read.
			if (IsIndexOutOfRange(columns, _startColumnIndex, rowNumber)) return;
			if (IsIndexOutOfRange(columns, _endColumnIndex, rowNumber)) return;
			if (IsIndexOutOfRange(columns, _infusionColumnIndex, rowNumber)) return;

			string startTime = columns[_startColumnIndex];
			string endTime = columns[_endColumnIndex];
			string isInfusion = columns[_infusionColumnIndex].ToLower();
			// These are the same true spellings that ColumnValueHelper.GetBoolean accepts; rows
			// that are not infusions, or hold unrecognised text, are not checked.
			if (isInfusion == "1" || isInfusion == "y" || isInfusion == "true" || isInfusion == "yes")
			{
				bool startParsed;
				DateTime start;
				// Times are parsed with US conventions, so a numeric date is read month before
				// day.
				var cultureUs = System.Globalization.CultureInfo.CreateSpecificCulture("en-US");
				startParsed = DateTime.TryParse(startTime, cultureUs, System.Globalization.DateTimeStyles.None, out start);
				bool endParsed; DateTime end;
				endParsed = DateTime.TryParse(endTime, cultureUs, System.Globalization.DateTimeStyles.None, out end);
				// Equal times fail as well, since the duration must be positive. Empty or "null"
				// times fail to parse. When neither time parses, only the end-time failure is
				// recorded, because that branch comes first.
				if (startParsed && endParsed && end <= start)
				{
					Result.AddResultDetail(filepath, ResultType.Failed,
						String.Format("Row {0}: Infusion has an invalid duration ({1} to {2})", rowNumber, start, end));
				}
				else if (!endParsed)
				{
					Result.AddResultDetail(filepath, ResultType.Failed,
						String.Format("Row {0}: Infusion did not have a valid end time ({1})", rowNumber, endTime));
				}
				else if (!startParsed)
				{
					Result.AddResultDetail(filepath, ResultType.Failed,
						String.Format("Row {0}: Infusion did not have a valid start time ({1})", rowNumber, startTime));
				}
			}
		}

		public override void CheckFileEnd(string filepath)
		{
			Result.PassIfEmpty(filepath);
			base.CheckFileEnd(filepath);
		}
	}
}
