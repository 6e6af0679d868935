/*
 * Section of fluid in the hole that belongs to a simulation process; it is persisted in the
 * FluidsInHole table and listed in the process's FluidsInHole collection. It refers to a
 * MudPortion through a link object, whose Id and Entity back the persisted _MudPortionId and
 * _MudPortion. The public MudPortion property reads the same entity and writes through SetValue.
 * Depths and diameters are stored raw and read converted via GetMeasured, with 1000 for depths and
 * 2000 for diameters.
 */
using System;
using System.Linq.Expressions;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;
using CalcLibrary.Model.Hydraulics;
using CalcLibrary.Services;
using EFCore;
using LocalizationExt;

namespace SimulatorModel
{
    [Table("FluidsInHole")]
    public class MudDetail: CustomEFObject
    {
        private static Expression<Func<MudDetail, MudPortion>> mpProperty = t => t._MudPortion;		

        public MudDetail()
        {      
      		// Both helper objects are created here because every link and owner property delegates
      		// to them, and each would throw a null reference without them.
      		MudPortionLink = new MudPortionLink(this, mpProperty);
            _SimulationProcess = new EFOwnership<SimulationProcess, MudDetail>(this, ownerProperty, t=>t.FluidsInHole);
        }

        [NotMapped]
	    public EFLink<MudDetail, MudPortion> MudPortionLink { get; set; }
        
        [Browsable(false)]
        public long? _MudPortionId
        {
            get
            {
                // The key is kept by the link next to the linked entity, not in a field of its
                // own.
                return MudPortionLink.Id;
            }
            set
            {
                MudPortionLink.Id = value;
            }
        }

	    [Browsable(false)]
	    public MudPortion _MudPortion
	    {
	        get
	        {
	            return MudPortionLink.Entity;                
	        }
	        set
	        {
                MudPortionLink.Entity = value;
	        }
	    }

		/// <summary>
		/// Static initializers run before any instance constructor, so ownerProperty is ready for
		/// the constructor above even though it is declared after it.
		/// </summary>
		private static Expression<Func<MudDetail, SimulationProcess>> ownerProperty = t => t.SimulationProcess;        

		[NotMapped, DisplayNameRes(typeof(Properties.Resources), "MudPortion")]
		public MudPortion MudPortion
		{
			get
			{
				return _MudPortion;
			}
			set
			{
				// The setter goes through SetValue with the current portion as the old value, and
				// stores the new one via _MudPortion into the link.
				SetValue(MudPortion, value, v => _MudPortion = v);
			}
		}

        #region SimulationProcess

        public EFOwnership<SimulationProcess, MudDetail> _SimulationProcess { get; protected set; }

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

        #region location

        [Browsable(false)]
        public InsideWellLocation _Location { get; set; }
        
        [NotMapped]
        public InsideWellLocation Location
        {
            // Location has no public setter; it changes only through _Location.
            get
            {
                return _Location;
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
                return GetMeasured(()=>_OD, 2000);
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

        #region Top
        [Browsable(false)]
        public double _TopMD { get; set; }

        [NotMapped, DisplayNameRes(typeof(Properties.Resources), "TopMD")]
        public double TopMD
        {
            get
            {
                return GetMeasured(() => _TopMD, 1000);
            }
            set
            {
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
            // Read-only, so the bottom depth changes only through _BottomMD.
            get
            {
                return GetMeasured(() => _BottomMD, 1000);
            }
        }
        #endregion

        #endregion


	}

    public class MudPortionLink : EFLink<MudDetail, MudPortion>
    {
        /// <summary>
        /// Adds no members of its own; it only fixes the owner and target types of EFLink.
        /// </summary>
        public MudPortionLink(MudDetail aOwner, Expression<Func<MudDetail, MudPortion>> aReferenceProperty)
            :base(aOwner, aReferenceProperty)
        {}
    }

}
