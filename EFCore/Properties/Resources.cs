namespace EFCore.Properties
{
	/// <summary>The strings of the entity layer, looked up by the thread's UI culture.</summary>
	public class Resources
	{
		private static global::System.Resources.ResourceManager resourceMan;

		public static global::System.Resources.ResourceManager ResourceManager
		{
			get
			{
				if (resourceMan == null)
					resourceMan = new global::System.Resources.ResourceManager("EFCore.Properties.Resources", typeof(Resources).Assembly);
				return resourceMan;
			}
		}

		public static global::System.Globalization.CultureInfo Culture { get; set; }

		public static string ValuesAreNotSpecified_F1 => ResourceManager.GetString("ValuesAreNotSpecified_F1", Culture);
	}
}
