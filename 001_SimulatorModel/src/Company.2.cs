/*
 * Defines the company record as a persisted entity. Each value has a mapped, underscore-prefixed
 * backing property hidden from property grids, paired with an unmapped display property. Reads of
 * the display property return the backing value, and writes go through SetValue.
 */
using EFCore;
using System;
using System.ComponentModel.DataAnnotations.Schema;
using SimulatorModel.Properties;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;

namespace SimulatorModel
{
    [DisplayNameRes(typeof(Resources), "Company")]
    public class Company : CustomEFObject
    {
        /// <summary>
        /// The unique index and the 450-character limit apply to the stored backing column, so two
        /// companies can never be saved with the same name.
        /// </summary>
        [Browsable(false)]
        [MaxLengthAttribute(450)]
        [Index("IX_Company_Name", 1, IsUnique = true)]
        public string _Name { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Resources), "Name")]
        public string Name
        {
            get { return _Name; }
            // Writes are not assigned directly: SetValue receives the current value, the new value
            // and a lambda that stores into the backing field.
            set { this.SetValue(Name, value, (v) => _Name = v); }
        }

        [Browsable(false)]
        public string _Contacts { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Resources), "Contacts")]
        public string Contacts
        {
            get { return _Contacts; }
            set { this.SetValue(Contacts, value, (v) => _Contacts = v); }
        }

        [Browsable(false)]
        public byte[] _Logo { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Resources), "Logo")]
        public byte[] Logo
        {
            get { return _Logo; }
            // Passes the backing field as the current value, which holds the same reference the
            // Logo getter would return.
            set { this.SetValue(_Logo, value, (v) => _Logo = v); }
        }

        public override string ToString()
        {
            // Returns the possibly null name, so a company with no name displays as an empty or
            // null string.
            return Name;
        }
    }
}
