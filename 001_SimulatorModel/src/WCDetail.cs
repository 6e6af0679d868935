/*
 * Well component detail stored for a simulation process and listed in its InitialComponents. The
 * raw depths and diameters sit in the underscore properties that are persisted. Their public
 * counterparts are not mapped and convert the raw value through GetMeasured, with code 1000 for
 * depths and length and 2000 for diameters and radii. Read fills the raw fields from a CalcLibrary
 * component detail.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using System.Linq.Expressions;
using CalcLibrary.Services;
using CalcLibrary.Model.Geometry;
using CalcLibrary.Model.Hydraulics;
using CalcLibrary;
using EFCore;
using LocalizationExt;
using System.ComponentModel;
using CalcLibrary.WellDesign;

namespace SimulatorModel
{
    public class WCDetail : CustomEFObject
    {
        private static Expression<Func<WCDetail, SimulationProcess>> ownerProperty = t => t.SimulationProcess;        

        public WCDetail()
        {
            _SimulationProcess = new EFOwnership<SimulationProcess, WCDetail>(this, ownerProperty, t=>t.InitialComponents);
        }

        /// <summary>
        /// Copies top, bottom, both diameters and the type as raw values, with no conversion; Name
        /// and the owning process are left untouched.
        /// </summary>
        public static void Read(WCDetail aDetail, CalcLibrary.WellDesign.WCDetail aDataSource)
        {
            aDetail._TopMD = aDataSource.Top;
            aDetail._BottomMD = aDataSource.Bottom;
            aDetail._ID = aDataSource.ID;
            aDetail._OD = aDataSource.OD;
            aDetail._DetailType = aDataSource.DetailType;
        }

        #region top
        [Browsable(false)]
        public double _TopMD { get; set; }

        [NotMapped, DisplayNameRes(typeof (Properties.Resources), "TopMD")]
        public double TopMD
        {
            get
            {
                return GetMeasured(() => _TopMD, 1000);
            }
            set
            {
                // Passes the current converted TopMD as the old value together with the new one,
                // and the lambda writes the result to _TopMD.
                SetMeasured(TopMD, value, v => _TopMD = v, 1000);
            }
        }
        #endregion

        #region bottom
        [Browsable(false)]
        public double _BottomMD { get; set; }

        [NotMapped, DisplayNameRes(typeof (Properties.Resources), "BottomMD")]
        public double Bottom
        {
            get
            {
                return GetMeasured(() => _BottomMD, 1000);
            }
        }
        #endregion
        #region length
        public double _Length
        {
            get
            {
                // Raw length from the raw depths: a top of 1500 and a bottom of 2000 give 500. The
                // result is negative if the bottom lies above the top.
                return _BottomMD - _TopMD;
            }
        }

        public double Length
        {
            get
            {
                return GetMeasured(() => _Length, 1000);
            }
        }
        #endregion
        #region OD
        [Browsable(false)]
        public double _OD { get; set; }

        [NotMapped]
        public double OD
        {
            get
            {
                return GetMeasured(() => _OD, 2000);
            }
        }
        #endregion
        #region ID

        [Browsable(false)]
        public double _ID { get; set; }

        [NotMapped]
        public double ID
        {
            get
            {
                return GetMeasured(() => _ID, 2000);
            }
        }
        #endregion

        #region OR
        
        [NotMapped]
        public double OR
        {
            get
            {
                // Unlike OD, this passes the halved raw value directly instead of a getter. A raw
                // OD of 0.2 gives a raw radius of 0.1, which is converted with the diameter code.
                return GetMeasured(_OD / 2,2000);
            }
        }
        #endregion

        #region IR
        
        [NotMapped]
        public double IR
        {
            get
            {
                return GetMeasured(_ID / 2, 2000);
            }
        }
        #endregion

        #region DetailType
        [Browsable(false)]
        public WCDetailType _DetailType { get; set; }

        [NotMapped]
        public WCDetailType DetailType
        {
            get
            {
                // The type carries no unit, so it is returned and stored as is.
                return _DetailType;
            }
            set
            {
                _DetailType = value;
            }
        }
        #endregion

        #region SimulationProcess

        public EFOwnership<SimulationProcess, WCDetail> _SimulationProcess { get; protected set; }

        public long? SimulationProcessId
        {
            get
            {
                return _SimulationProcess.OwnerId;
            }
            set
            {
                _SimulationProcess.OwnerId = value;
            }
        }

        public SimulationProcess SimulationProcess
        {
            get
            {
                return _SimulationProcess.Owner;
            }
            set
            {
                _SimulationProcess.Owner = value;
            }
        }
        #endregion
        
        /// <summary>
        /// Not mapped, so the name is not persisted, and Read does not fill it.
        /// </summary>
        [NotMapped]
        public string Name { get; set; }
    }
}
