/*
 * Base column entity whose own _VolumeBehind returns 0; the member is virtual so subclasses can
 * override it.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace SimulatorModel
{
    [DisplayNameRes(typeof(Properties.Resources), "Column")]
    public class Column : BaseEntity
    {
        [Browsable(false)]
        public virtual double _VolumeBehind { get { return 0; } }
    }
}
