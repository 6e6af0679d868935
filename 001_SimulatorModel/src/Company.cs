/*
 * Stores a service company record: its name, contact text and logo bytes. Each value sits in a
 * mapped underscore column and has a NotMapped wrapper that raises change notification through
 * SetValue. The name column is capped at 450 characters and has a unique index, so two companies
 * cannot share a name.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using EFCore;

namespace SimulatorModel
{
	[DisplayNameRes(typeof(Properties.Resources), "Company")]
	public class Company : CustomEFObject
	{
		[Browsable(false)]
		[MaxLength(450)]
		[Index("IX_Company_Name", 1, IsUnique = true)]
		public string _Name { get; set; }

		[NotMapped]
		[DisplayNameRes(typeof(Properties.Resources), "Name")]
		public string Name
		{
			get { return _Name; }
			set { SetValue(Name, value, v => _Name = v); }
		}

		[Browsable(false)]
		public string _Contacts { get; set; }

		[NotMapped]
		[DisplayNameRes(typeof(Properties.Resources), "Contacts")]
		public string Contacts
		{
			get { return _Contacts; }
			set { SetValue(Contacts, value, v => _Contacts = v); }
		}

		[Browsable(false)]
		public byte[] _Logo { get; set; }

		[NotMapped]
		[DisplayNameRes(typeof(Properties.Resources), "Logo")]
		public byte[] Logo
		{
			get { return _Logo; }
			set { SetValue(_Logo, value, v => _Logo = v); }
		}

		/// <summary>
		/// Lists show the company name, or null when no name is set.
		/// </summary>
		public override string ToString()
		{
			return Name;
		}
	}
}
