/*
 * Loads the embedded XML file specification into a FileSpecListing of table entries, each with a
 * name, a version and an ordered column list, and answers lookups by file type and column name.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Xml.Serialization;

namespace BraroNex.Helpers
{
	/// <summary>
	/// Retrieves information about the file spec files
	/// </summary>
	public static class SpecFileAccessor
	{
		/// <summary>
		/// Deserializes the embedded BraroNex.FileSpec.xml on each call, so callers should cache
		/// the result.
		/// </summary>
		public static FileSpecListing LoadFileTypeDefinitions()
		{
			XmlSerializer deserializer = new XmlSerializer(typeof(FileSpecListing));
			var stream = Assembly.GetExecutingAssembly().
						GetManifestResourceStream("BraroNex.FileSpec.xml");
			var target = (FileSpecListing)deserializer.Deserialize(stream);
			stream.Close();
			return target;
		}
	}


	[Serializable]
	[XmlRoot("stagingSchema")]
	public class FileSpecListing
	{
		/// <summary>
		/// One entry for each table element, in the order the XML lists them.
		/// </summary>
		[XmlElement("table")]
		public List<FileSpec> Files { get; set; }

		public FileSpec GetFileSpec(string filetype)
		{
			FileSpec target = Files.Find(i => i.FileType == filetype);
			// An unknown type raises FilenameException rather than returning null.
			if (target == null) throw new FilenameException("Unable to find file type");
			return target;
		}

		public int GetColumnOrdinal(string filetype, string columnName)
		{
			FileSpec myFile = Files.Find(i => i.FileType == filetype);
			// The ordinal is the column's position in the spec list, so the third listed column
			// yields 2; FindIndex returns -1 when no column has exactly that name.
			return myFile.Columns.FindIndex(i => i.Name == columnName);
		}

		public int GetColumnOrdinalFromFilepath(string filepath, string columnName)
		{
			// GetFileType returns the spec's own casing for a known type, which lets the
			// case-sensitive Find match.
			string fileType = FilenameParser.GetFileType(filepath);
			return GetColumnOrdinal(fileType, columnName);
		}
	}


	public class FileSpec {

		[XmlAttribute("name")]
		public string FileType {
			get;
			set;
		}
		[XmlAttribute("version")]
		public string Version {
			get;
			set;
		}

		[XmlElement("column")]
		public List<FileSpecColumn> Columns {
			get;
			set;
		}
	}
}
