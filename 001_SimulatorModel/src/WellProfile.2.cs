/*
 * Stores a named well profile with a comment in the _Name and _Comment columns, with display
 * wrappers that write through SetValue. Name, unlike Comment, carries no NotMapped attribute.
 * _Name has a unique index and a 450-character limit.
 */
using EFCore;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.CompilerServices;

namespace SimulatorModel
{
    public class WellProfile : CustomEFObject
    {
        [Browsable(false)]
        [Index("IX_WellProfile_Name", 1, IsUnique=true)]
        [MaxLength(450)]
        public string _Name { get; set; }

        [DisplayNameRes(typeof(Properties.Resources), "Name")]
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
