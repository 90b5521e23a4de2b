/*
 * Wraps a file name and lazily builds a copy of it in which every character invalid in file names
 * is replaced by an underscore.
 */
using System.Globalization;
using System.IO;
using System.Linq;

namespace MiviNor.Common
{
	public class FileNameCleaner
	{
		public string FileName { get; private set; }

		public string CleanFileName
		{
			get
			{
				// An empty cleaned result is not cached and is recomputed on every read.
				if (string.IsNullOrEmpty(_cleanFileName))
				{
					_cleanFileName = Path.GetInvalidFileNameChars().Aggregate(FileName,
						(current, c) => current.Replace(c.ToString(CultureInfo.InvariantCulture), "_"));
				}
				return _cleanFileName;
			}
		}

		private string _cleanFileName;

		public FileNameCleaner(string fileName)
		{
			FileName = fileName;
		}
	}
}
