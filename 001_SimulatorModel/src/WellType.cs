/*
 * Lookup record for a well type: a name kept unique by a database index, plus a free-text comment.
 */
using System;

using EFCore;
using EFCore.ValidationExt;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;

namespace SimulatorModel
{
    public class WellType : CustomEFObject
    {
        [Browsable(false)]
        [System.ComponentModel.DataAnnotations.MaxLength(450)]
        [Index("IX_WellType_Name", 1, IsUnique = true)]
        public string _Name { get; set; }
        /// <summary>
        /// Name is marked Required, and it writes through SetValue to the stored, uniquely indexed
        /// _Name.
        /// </summary>
        [Required]
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "Name")]
        public string Name
        {
            get { return _Name; }
            set
            {
                SetValue(_Name, value, v => _Name = v);
            }
        }

        [Browsable(false)]
        public string _Comment { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "Comment")]
        public string Comment
        {
            get { return _Comment; }
            set
            {
                SetValue(_Comment, value, v => _Comment = v);
            }
        }
    }
}
