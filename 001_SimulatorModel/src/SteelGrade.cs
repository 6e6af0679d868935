/*
 * User-defined steel grade with a unique name, limited to 450 characters by index
 * IX_SteelGrade_Name, and a nested PhysicalProperties object. The constructor creates the nested
 * object once through InitializeComplex. The private setter copies incoming values into that
 * instance with ReadFrom instead of replacing it, so the reference held by the grade stays the
 * same for its lifetime.
 */
using EFCore;
using SimulatorModel.Properties;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq.Expressions;

namespace SimulatorModel
{
    /// <summary>
    /// The user defined steel grade
    /// </summary>
	[DisplayNameRes(typeof(Resources), "SteelGrade")]
	public class SteelGrade : CustomEFObject
	{
        public SteelGrade()
		{
			// Must run before any access to PhysicalProperties, since the private setter
			// dereferences physicalProperties to call ReadFrom on it.
			physicalProperties = InitializeComplex(new PhysicalProperties());
		}

        #region Mapped fields

        /// <summary>
        /// The name of the grade
        /// </summary>
        [Index("IX_SteelGrade_Name", 1, IsUnique = true), MaxLength(450)]
        [Browsable(false)]
        public string _Name { get; set; }

        #endregion

        #region Property

        /// <summary>
        /// Gets or sets the grade name
        /// </summary>
        [NotMapped]
		[DisplayNameRes(typeof(Resources), "Name")]
		public string Name
		{
			get
			{
				return _Name;
			}
			set
			{
                // The current _Name is passed with the new value so SetValue can compare them; the
                // callback performs the actual assignment.
                SetValue(_Name, value, v =>
                    _Name = v);
			}
		}

		PhysicalProperties physicalProperties;
		[DisplayNameRes(typeof(Resources), "PhysicalProperties")]
		public PhysicalProperties PhysicalProperties
		{
			get { return physicalProperties; }
			// Assigning through this setter leaves the existing instance in place and only copies
			// the values from the argument into it.
			private set { physicalProperties.ReadFrom(value); }
		}

		#endregion

	}
}
