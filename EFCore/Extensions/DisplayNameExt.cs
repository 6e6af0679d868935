using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace EFCore
{
	/// <summary>The display names (DisplayName / DisplayNameRes attributes) of entity types and their properties.</summary>
	public static class DisplayNameExt
	{
		/// <summary>The display name of the type, or its name.</summary>
		public static string GetDisplayName(this Type aType)
		{
			var attribute = aType.GetCustomAttributes(typeof(DisplayNameAttribute), true).OfType<DisplayNameAttribute>().FirstOrDefault();
			return attribute != null && !string.IsNullOrEmpty(attribute.DisplayName) ? attribute.DisplayName : aType.Name;
		}

		/// <summary>The display name of the named property of the type (the name itself when there is no such property).</summary>
		public static string GetDisplayName(this Type aType, string aPropertyName)
		{
			if (string.IsNullOrEmpty(aPropertyName))
				return aType.GetDisplayName();
			var property = aType.GetProperty(aPropertyName, BindingFlags.Public | BindingFlags.Instance);
			return property != null ? property.GetDisplayName() : aPropertyName;
		}

		/// <summary>The display name of the property, or its name.</summary>
		public static string GetDisplayName(this PropertyInfo aProperty)
		{
			var attribute = aProperty.GetCustomAttributes(typeof(DisplayNameAttribute), true).OfType<DisplayNameAttribute>().FirstOrDefault();
			return attribute != null && !string.IsNullOrEmpty(attribute.DisplayName) ? attribute.DisplayName : aProperty.Name;
		}

		/// <summary>The display name of the enum value (its DisplayNameRes / DisplayName attribute), or its name.</summary>
		public static string GetName(this Enum aValue)
		{
			var field = aValue.GetType().GetField(aValue.ToString());
			var attribute = field?.GetCustomAttributes(typeof(DisplayNameAttribute), true).OfType<DisplayNameAttribute>().FirstOrDefault();
			return attribute != null && !string.IsNullOrEmpty(attribute.DisplayName) ? attribute.DisplayName : aValue.ToString();
		}
	}
}
