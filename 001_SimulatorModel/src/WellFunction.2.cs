/*
 * Stores a named well function with an optional comment in the _Name and _Comment columns; Name
 * and Comment are unmapped wrappers that write through SetValue. The unique index on _Name rejects
 * two records with the same name, and names are capped at 450 characters.
 */
using System.Runtime.CompilerServices;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using EFCore;

namespace SimulatorModel
{
    [DisplayNameRes(typeof(Properties.Resources), "WellFunction")]
    public class WellFunction : CustomEFObject
    {
        [Browsable(false)]
        [Index("IX_WellFunction_Name", 1, IsUnique = true)]
        [MaxLength(450)]
        public string _Name { get; set; }

        [NotMapped]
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
