/*
 * Stores an oil field as a name and a free-text comment; the public properties wrap the mapped
 * underscore fields through SetValue.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq.Expressions;

using EFCore;

namespace SimulatorModel
{
    [DisplayNameRes(typeof(Properties.Resources), "OilField")]
    public class OilField : CustomEFObject
    {
        /// <summary>
        /// The unique index makes the database reject a second oil field with the same name when it
        /// is saved.
        /// </summary>
        [Browsable(false), MaxLength(450), Index("IX_OilField_Name", 1, IsUnique = true)]
        public string _Name { get; set; }

        [NotMapped, DisplayNameRes(typeof(Properties.Resources), "Name")]
        public string Name
        {
            get { return _Name; }
            set { SetValue(_Name, value, v => _Name = v); }
        }

        [Browsable(false)]
        public string _Comment { get; set; }

        [NotMapped, DisplayNameRes(typeof(Properties.Resources), "Comment")]
        public string Comment
        {
            get { return _Comment; }
            set { SetValue(_Comment, value, v => _Comment = v); }
        }
    }
}
