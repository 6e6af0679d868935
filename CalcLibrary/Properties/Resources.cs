namespace CalcLibrary.Properties
{
	/// <summary>The texts of the library's checks (validation messages of the rheology rules).</summary>
	public static class Resources
	{
		/// <summary>The readings must not grow as the speed drops.</summary>
		public static string RheologyRule1 => "The readings must not increase as the speed decreases, and the 600 rpm reading must be positive.";
		/// <summary>The yield point must be positive.</summary>
		public static string RheologyRule2 => "The yield point (2·R300 − R600) must be positive.";
		/// <summary>The low-shear yield point must not be negative.</summary>
		public static string RheologyRule3 => "The low-shear yield point (2·R3 − R6) must not be negative.";
	}
}
