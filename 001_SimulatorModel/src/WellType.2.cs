/*
 * Stores a named well type with an optional comment; the unmapped Name and Comment wrappers write
 * to _Name and _Comment through SetValue. Name carries a Required validation attribute, and _Name
 * is unique-indexed and capped at 450 characters.
 */
using System.Runtime.CompilerServices;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using EFCore;

namespace SimulatorModel
{
    public class WellType : CustomEFObject
    {
        [Browsable(false)]
        [Index("IX_WellType_Name", 1, IsUnique = true)]
        [MaxLength(450)]
        public string _Name { get; set; }

        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "Name")]
        [EFCore.ValidationExt.Required]
        public string Name
        {
            get { return _Name; }
            set { SetValue(_Name, value, v => _Name = v); }
        }

        [Browsable(false)]
        public string _Comment { get; set; }

        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "Comment")]
        public string Comment
        {
            get { return _Comment; }
            set { SetValue(_Comment, value, v => _Comment = v); }
        }
    }
}
