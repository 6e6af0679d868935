/*
 * Surface equipment entry: a unique, required name plus an inner diameter and a length for each of
 * the hose, kelly, standpipe and swivel. Each dimension is stored in an underscore-prefixed mapped
 * property in source units. Its public NotMapped twin converts through GetMeasured and
 * SetMeasured: diameters use the UnitMeasured.D code and lengths use the MD code. The name is
 * stored without conversion.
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
    public class SurfaceEquipment : CustomEFObject
    {
        /// <summary>
        /// Unique index on the name, at most 450 characters, so two entries cannot share a name in
        /// the database.
        /// </summary>
        [Index("IX_SE_Name", 1, IsUnique = true), MaxLength(450)]
        [Browsable(false)]
        public string _Name { get; set; }
        /// <summary>
        /// Marks Name as required for model validation.
        /// </summary>
        [NotMapped, EFCore.ValidationExt.Required]
        [DisplayNameRes(typeof(Resources), "Name")]
        public string Name
        {
            get { return _Name; }
            set
            {
                // The current Name is compared with the new value inside SetValue before the
                // callback stores it.
                SetValue(Name, value, v => _Name = v);
            }
        }
        [Browsable(false)]
        public double _HoseID { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Resources), "HoseID")]
        public double HoseID
        {
            // The hose inner diameter uses the diameter unit code D, not the depth unit.
            get { return GetMeasured(() => _HoseID, (int)UnitMeasured.D); }
            set { SetMeasured(HoseID, value, v => { _HoseID = v; }, (int)UnitMeasured.D); }
        }
        [Browsable(false)]
        public double _HoseLength { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Resources), "HoseLength")]
        public double HoseLength
        {
            // The hose length uses the MD unit code, so it displays in the same length unit as
            // measured depths.
            get { return GetMeasured(() => _HoseLength, (int)UnitMeasured.MD); }
            set { SetMeasured(HoseLength, value, v => { _HoseLength = v; }, (int)UnitMeasured.MD); }
        }

        [Browsable(false)]
        public double _KellyID { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Resources), "KellyID")]
        public double KellyID
        {
            // The kelly inner diameter is converted with the D unit code, like the other
            // diameters.
            get { return GetMeasured(() => _KellyID, (int)UnitMeasured.D); }
            set { SetMeasured(KellyID, value, v => { _KellyID = v; }, (int)UnitMeasured.D); }
        }
        [Browsable(false)]
        public double _KellyLength { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Resources), "KellyLength")]
        public double KellyLength
        {
            // The kelly length is converted with the MD unit code.
            get { return GetMeasured(()=>_KellyLength, (int)UnitMeasured.MD); }
            set { SetMeasured(KellyLength, value, v => { _KellyLength = v; }, (int)UnitMeasured.MD); }
        }
        [Browsable(false)]
        public double _StandPipeID { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Resources), "StandpipeID")]
        public double StandPipeID
        {
            // The standpipe inner diameter is converted with the D unit code.
            get { return GetMeasured(() => _StandPipeID, (int)UnitMeasured.D); }
            set { SetMeasured(StandPipeID, value, v => { _StandPipeID = v; }, (int)UnitMeasured.D); }
        }
        [Browsable(false)]
        public double _StandPipeLength { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Resources), "StandpipeLength")]
        public double StandPipeLength
        {
            // The standpipe length is converted with the MD unit code.
            get { return GetMeasured(() => _StandPipeLength, (int)UnitMeasured.MD); }
            set { SetMeasured(StandPipeLength, value, v => { _StandPipeLength = v; }, (int)UnitMeasured.MD); }
        }

        [Browsable(false)]
        public double _SwivelID { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Resources), "SwivelID")]
        public double SwivelID
        {
            // The swivel inner diameter is converted with the D unit code.
            get { return GetMeasured(() => _SwivelID, (int)UnitMeasured.D); }
            set { SetMeasured(SwivelID, value, v => { _SwivelID = v; }, (int)UnitMeasured.D); }
        }
        [Browsable(false)]
        public double _SwivelLength { get; set; }
        [NotMapped]
        [DisplayNameRes(typeof(Resources), "SwivelLength")]
        public double SwivelLength
        {
            // The swivel length is converted with the MD unit code.
            get { return GetMeasured(() => _SwivelLength, (int)UnitMeasured.MD); }
            set { SetMeasured(SwivelLength, value, v => { _SwivelLength = v; }, (int)UnitMeasured.MD); }
        }

    }

}
