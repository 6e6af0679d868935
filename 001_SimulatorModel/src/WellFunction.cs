/*
 * Lookup record for a well function: a name kept unique by a database index, plus a free-text
 * comment.
 */
using System;

using EFCore;
using EFCore.ValidationExt;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;

namespace SimulatorModel
{
    [DisplayNameRes(typeof(Properties.Resources), "WellFunction")]
    public class WellFunction : CustomEFObject
    {
        /// <summary>
        /// Only the underscore properties are stored; the NotMapped Name and Comment wrap them and
        /// route every edit through SetValue.
        /// </summary>
        [Browsable(false)]
        [System.ComponentModel.DataAnnotations.MaxLength(450)]
        [Index("IX_WellFunction_Name", 1, IsUnique = true)]
        public string _Name { get; set; }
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
