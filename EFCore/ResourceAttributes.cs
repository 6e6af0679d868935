using System.Reflection;

namespace System.ComponentModel
{
	/// <summary>
	/// A display name read by name from a resources class (a strongly typed one, or any type
	/// with a static ResourceManager).
	/// </summary>
	[AttributeUsage(AttributeTargets.All)]
	public class DisplayNameResAttribute : DisplayNameAttribute
	{
		public DisplayNameResAttribute(string name) : base(name) { }

		public DisplayNameResAttribute(Type resourceType, string name) : base(name)
		{
			ResType = resourceType;
		}

		/// <summary>Type holding the resources; without it the name itself is shown.</summary>
		public Type ResType { get; set; }

		public string Name => DisplayNameValue;

		public override string DisplayName => ResourceText.Get(ResType, DisplayNameValue);
	}

	/// <summary>
	/// A description read by name from a resources class.
	/// </summary>
	[AttributeUsage(AttributeTargets.All)]
	public class DescriptionResAttribute : DescriptionAttribute
	{
		public DescriptionResAttribute(string name) : base(name) { }

		public DescriptionResAttribute(Type resourceType, string name) : base(name)
		{
			ResType = resourceType;
		}

		public Type ResType { get; set; }

		public string Name => DescriptionValue;

		public override string Description => ResourceText.Get(ResType, DescriptionValue);
	}

	internal static class ResourceText
	{
		internal static string Get(Type resourceType, string name)
		{
			if (resourceType == null || string.IsNullOrEmpty(name)) return name;
			const BindingFlags flags = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
			if (resourceType.GetProperty(name, flags)?.GetValue(null) is string text) return text;
			var manager = resourceType.GetProperty("ResourceManager", flags)?.GetValue(null) as Resources.ResourceManager;
			return manager?.GetString(name) ?? name;
		}
	}
}
