using System;
using System.ComponentModel;
using System.Data.Entity;
using System.Linq.Expressions;
using EFCore;
using SimulatorModel.Properties;

namespace SimulatorModel
{
    /// <summary>
    /// <para>Defines the properties of a particular mud in a radially associated
    /// volume (which are a part of <see cref="FluidInHole"/> object).
    /// </para>
    /// </summary>
    [System.ComponentModel.DataAnnotations.Schema.Table("FluidsInHole")]
    public class MudDetail : CustomEFObject
    {
        /// <summary>
        /// Both links are created before EF fills the keys, because _MudPortionId and
        /// SimulationProcessId read and write through them.
        /// </summary>
        public MudDetail()
        {
            MudPortionLink = new MudPortionLink(this, mpProperty);
            _SimulationProcess = new EFOwnership<SimulationProcess, MudDetail>(this, ownerProperty, t => t.FluidsInHole);
        }

        /// <summary>
		/// Link to <see cref="MudPortion"/> settings (full set, when its collections are filled
        /// into appropriate <see cref="MudDetail"/> object collections).
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public EFLink<MudDetail, MudPortion> MudPortionLink { get; set; }

        /// <summary>
		/// Key in the mud library storing the full set of instances (including the mud type,
        /// concentration of electrolytes etc.).
		/// </summary>
        [Browsable(false)]
        public long? _MudPortionId
        {
            // The mud library key is held by the link, so setting the id and setting the entity go
            // through one object.
            get { return MudPortionLink.Id; }
            set { MudPortionLink.Id = value; }
        }

        /// <summary>
		/// A <see cref="MudPortion"/> which has been initialized with the <see cref="_MudPortionId"/> identifer.
        /// </summary>
        [Browsable(false)]
        public MudPortion _MudPortion
        {
            get { return MudPortionLink.Entity; }
            set { MudPortionLink.Entity = value; }
        }

        /// <summary>
        /// A <see cref="MudPortion"/> which has been initialized with the <see cref="_MudPortionId"/> identifer.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        [DisplayNameRes(typeof(Resources), "MudPortion")]
        public MudPortion MudPortion
        {
            get { return _MudPortion; }
            // The public setter goes through SetValue, unlike _MudPortion, which sets the link
            // directly.
            set { this.SetValue(MudPortion, value, v => _MudPortion = v); }
        }

        /// <summary>
        /// The ownership ties this volume to a process through its FluidsInHole collection.
        /// </summary>
        public EFOwnership<SimulationProcess, MudDetail> _SimulationProcess { get; protected set; }
        public long? SimulationProcessId
        {
            get { return _SimulationProcess.OwnerId; }
            set { _SimulationProcess.OwnerId = value; }
        }

        /// <summary>
        /// An associated simulation process. Не может быть <see langword="null"/>.
        /// </summary>
        public SimulationProcess SimulationProcess
        {
            get { return _SimulationProcess.Owner; }
            set { _SimulationProcess.Owner = value; }
        }
        //------------------------------------------------------------------------------
        #region Location
        [Browsable(false)]
        public InsideWellLocation _Location { get; set; }

        /// <summary>
        /// Location describes the volume.
        /// See also <see cref="InsideWellLocation"/>.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public InsideWellLocation Location { get { return _Location; } }
        #endregion

        //------------------------------------------------------------------------------
        #region Wellbore
        /// <summary>
        /// Այս զանգվածի շրջագիծը սահմանափակող բորի թողարկվածքի արտաքին տրամագիծը։
        /// </summary>
        [Browsable(false)]
        public double _OD { get; set; }

        /// <summary>
        /// Այս զանգվածի շրջագիծը սահմանափակող բորի թողարկվածքի արտաքին տրամագիծը։
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public double OD { get { return GetMeasured(() => _OD, MeasX.Diameter); } }

        /// <summary>
        /// Այս զանգվածի շրջագիծը սահմանափակող բորի թողարկվածքի ներքին տրամագիծը։
        /// </summary>
        [Browsable(false)]
        public double _ID { get; set; }

        /// <summary>
        /// Այս զանգվածի շրջագիծը սահմանափակող բորի թողարկվածքի ներքին տրամագիծը։
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public double ID { get { return GetMeasured(() => _ID, MeasX.Diameter); } }
        #endregion

        //------------------------------------------------------------------------------
        #region Length
        [Browsable(false)]
        public double _TopMD { get; set; }

        /// <summary>
        /// Верхняя MD фрагмента потока.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        [DisplayNameRes(typeof(Resources), "TopMD")]
        public double TopMD
        {
            get { return GetMeasured(() => _TopMD, MeasX.Length); }
            // The setter converts from display units into storage units; _TopMD always holds the
            // stored value.
            set { SetMeasured(TopMD, value, v => _TopMD = v, MeasX.Length); }
        }

        [Browsable(false)]
        public double _BottomMD { get; set; }

        /// <summary>
        /// Нижняя MD фрагмента потока.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        [DisplayNameRes(typeof(Resources), "BottomMD")]
        public double Bottom
        {
            // Read-only; the bottom depth changes only through _BottomMD.
            get { return GetMeasured(() => _BottomMD, MeasX.Length); }
        }
        #endregion

        //------------------------------------------------------------------------------
        #region Attributes
        private static Expression<Func<MudDetail, MudPortion>> mpProperty = t => t._MudPortion;
        /// <summary>
        /// Used by the ownership object to find this volume's simulation process.
        /// </summary>
        private static Expression<Func<MudDetail, SimulationProcess>> ownerProperty = t => t.SimulationProcess;
        #endregion
    }

    /// <summary>
    /// A named link type for the mud portion reference; it adds nothing to EFLink beyond passing
    /// the reference property.
    /// </summary>
    public class MudPortionLink: EFLink<MudDetail, MudPortion>
    {
        public MudPortionLink(MudDetail aOwner, Expression<Func<MudDetail, MudPortion>> aReferenceProperty) : base(aOwner, aReferenceProperty) { }
    }
}
