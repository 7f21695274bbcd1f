using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace BraroNex.Helpers
{
	/// <summary>
	/// Reads fields from filenames split on "_" and ".". Parts are type, spec version, source
	/// system, label and pull date.
	/// </summary>
	public static class FilenameParser
	{
		private static List<string> _fileTypes;

		/// <summary>
		/// File types are loaded once from the embedded specification when the class is first used.
		/// </summary>
		static FilenameParser()
		{
			_fileTypes = SpecFileAccessor.LoadFileTypeDefinitions().Files.Select(x => x.FileType).ToList();
		}

		/// <summary>
		/// Returns the filetype from the given filepath
		/// </summary>
		/// <param name="filepath"></param>
		/// <returns></returns>
		public static string GetFileType(string filepath)
		{
			string type = GetFilenamePart(filepath, 0);
			// The match ignores letter case and returns the type in the spec's own spelling. For
			// example, "cases" becomes the spec's "Cases".
			string target = _fileTypes.Find(x => x.ToLower() == type.ToLower());
			if (target != null)
			{
				return target;
			}
			// Unknown types come back as written, so later spec lookups may not find them.
			return type;
		}

		/// <summary>
		/// Returns the spec version from the given filepath
		/// </summary>
		/// <param name="filepath"></param>
		/// <returns></returns>
		public static string GetSpecVersion(string filepath)
		{
			return GetFilenamePart(filepath, 1);
		}

		public static string GetSourceSystem(string filepath)
		{
			return GetFilenamePart(filepath, 2);
		}

		public static string GetFileLabel(string filepath)
		{
			return GetFilenamePart(filepath, 3);
		}

		public static string GetPullDate(string filepath)
		{
			return GetFilenamePart(filepath, 4);
		}

		private static string GetFilenamePart(string filepath, int index)
		{
			var filename = GetFileName(filepath);
			// Empty entries are dropped, so "Cases__v1.csv" yields the parts Cases, v1 and csv.
			var parts = filename.Split(new char[] { '_', '.' }, System.StringSplitOptions.RemoveEmptyEntries);
			// Throws if the filename has too few parts for the index requested.
			if (index >= parts.Length) throw new FilenameException("Filename is not complete");
			return parts[index];
		}

		/// <summary>
		/// Returns the name of the file (with extension) without the directory path
		/// </summary>
		/// <param name="filepath"></param>
		/// <returns></returns>
		public static string GetFileName(string filepath)
		{
			FileInfo fi = new FileInfo(filepath);
			return fi.Name;
		}
	}

	public class FilenameException : System.Exception
	{
		public FilenameException(string message) : base(message) { }
	}
}
