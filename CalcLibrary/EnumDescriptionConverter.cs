using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace CalcLibrary
{
	/// <summary>
	/// Shows the members of an enum by the text of their [Description] attribute (the member name where there is none).
	/// </summary>
	public class EnumDescriptionConverter : EnumConverter
	{
		public EnumDescriptionConverter(Type aType) : base(aType) { }

		/// <summary>Description of one enum value.</summary>
		public static string GetName(Enum aValue)
		{
			if (aValue == null)
				return string.Empty;
			string lName = Enum.GetName(aValue.GetType(), aValue);
			if (lName == null)
				return aValue.ToString();
			return Describe(aValue.GetType().GetField(lName));
		}

		/// <summary>Descriptions of all members of an enum type, in declaration order.</summary>
		public static string[] GetNames(Type aEnumType)
		{
			return aEnumType.GetFields(BindingFlags.Public | BindingFlags.Static).Select(Describe).ToArray();
		}

		static string Describe(FieldInfo aField)
		{
			var lAttribute = aField.GetCustomAttributes(typeof(DescriptionAttribute), false).OfType<DescriptionAttribute>().FirstOrDefault();
			return lAttribute != null ? lAttribute.Description : aField.Name;
		}

		/// <summary>Description of a value of this converter's enum type.</summary>
		public string ToDescription(object aValue)
		{
			return GetName((Enum)Enum.ToObject(EnumType, aValue));
		}
	}
}
