namespace MiviNor.Common.Helpers {
	public static class UnitsHelper {

		/// <summary>
		/// Exactly 25.4 mm per inch, e.g. 2 in gives 50.8 mm.
		/// </summary>
		private static readonly decimal InchToMmCoeff = 25.4M;

		/// <summary>
		/// convert inches measure to mm
		/// </summary>
		public static decimal ConvertFromIncToMm(decimal inchValue) {
			return inchValue * InchToMmCoeff;
		}

		/// <summary>
		/// convert mm measure to inc
		/// </summary>
		public static decimal ConvertFromMmToInc(decimal mmValue) {
			// No rounding is done here, so the division can return many decimal places.
			return mmValue / InchToMmCoeff;
		}

	}
}
