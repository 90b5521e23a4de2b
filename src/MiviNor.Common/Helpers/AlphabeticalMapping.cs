using System.Collections.Generic;

namespace MiviNor.Common.Helpers {
	/// <summary>
	/// Class to allow alphabetic layout of components
	/// </summary>
    public class AlphabeticalMapping<T> {
		/// <summary>
		/// The First letter of the view, i.e. 'A'
		/// </summary>
		public string FirstLetter { get; set; }

		/// <summary>
		/// The items within the set
		/// </summary>
		public List<T> Items { get; set; }
    }
}
