using System;
using System.ComponentModel;
using System.Data.Entity;
using System.Linq.Expressions;
using EFCore;
using SimulatorModel.Properties;

namespace SimulatorModel
{
    /// <summary>
    /// Defines a well string element from the well component
    /// library (look in <see cref="CalcLibrary.WellDesign.WCDetail"/> for more information).
    /// </summary>
    public class WCDetail : CustomEFObject
    {
        /// <summary>
        /// The ownership ties each element to a simulation process through its InitialComponents
        /// collection.
        /// </summary>
        public WCDetail() : base()
        {
            _SimulationProcess = new EFOwnership<SimulationProcess, WCDetail>(this, ownerProperty, t => t.InitialComponents);
        }

        /// <summary> 
        /// Создает элемент <see cref="WCDetail"/> по данным источника данных.
        /// </summary> 
        /// <param name="aDetail">Создаваемый объект <see cref="WCDetail"/> (строка в колонне). Не может быть <i>null</i>.</param>
        /// <param name="aDataSource">Источник данных <see cref="CalcLibrary.WellDesign.WCDetail">элемент колонны</see> библиотеки компонентов скважины. Не может быть <i>null</i>.</param>
        public static void Read(WCDetail aDetail, CalcLibrary.WellDesign.WCDetail aDataSource)
        {
            // Library values are written to the stored fields directly, so no unit conversion is
            // applied and no change notification is raised.
            aDetail._TopMD = aDataSource.Top;
            aDetail._BottomMD = aDataSource.Bottom;
            aDetail._ID = aDataSource.ID;
            aDetail._OD = aDataSource.OD;
            aDetail._DetailType = aDataSource.DetailType;
        }

        //------------------------------------------------------------------------------
        #region In database
        #region Measured Depth

        [Browsable(false)]
        public double _TopMD { get; set; }

        /// <summary>
        /// Shown in the user's units; the setter converts the entered value back into storage units
        /// before writing _TopMD.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        [DisplayNameRes(typeof(Resources), "TopMD")]
        public double TopMD
        {
            // Bottom has no setter; the bottom depth changes only through _BottomMD or Read.
            get { return GetMeasured(() => _TopMD, MeasX.Length); }
            set { SetMeasured(TopMD, value, v => _TopMD = v, MeasX.Length); }
        }

        [Browsable(false)]
        public double _BottomMD { get; set; }

        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        [DisplayNameRes(typeof(Resources), "BottomMD")]
        public double Bottom
        {
            // Read-only in display units; example: top 100 and bottom 130 in storage units give a
            // Length of 30 before conversion.
            get { return GetMeasured(() => _BottomMD, MeasX.Length); }
        }
        #endregion

        #region Geometry
        /// <summary>
        /// The geometrical length of the element. Not editable.
        /// </summary>
        public double _Length { get { return _BottomMD - _TopMD; } }

        /// <summary>
        /// The geometrical length of the element. Not editable.
        /// </summary>
        public double Length { get { return GetMeasured(() => _Length, MeasX.Length); } }

        [Browsable(false)]
        public double _OD { get; set; }

        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public double OD { get { return GetMeasured(() => _OD, MeasX.Diameter); } }

        [Browsable(false)]
        public double _ID { get; set; }

        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public double ID { get { return GetMeasured(() => _ID, MeasX.Diameter); } }

        /// <summary>
        /// Radii are half the stored diameters, converted as diameters; an OD of 0.2 gives an OR of
        /// 0.1 before conversion.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public double OR { get { return GetMeasured(_OD/2, MeasX.Diameter); } }

        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public double IR { get { return GetMeasured(_ID / 2, MeasX.Diameter); } }
        #endregion

        #region Construction
        [Browsable(false)]
        public CalcLibrary.WellDesign.WCDetailType _DetailType { get; set; }

        /// <summary>
        /// DetailType is a plain pass-through with no unit handling or notification.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public CalcLibrary.WellDesign.WCDetailType DetailType { get { return _DetailType; } set { _DetailType = value; } }
        #endregion
        #endregion

        //----------------
        #region Navigation
        /// <summary>
        /// Ownership link to the associated simulation process.
        /// </summary>
        public EFOwnership<SimulationProcess, WCDetail> _SimulationProcess { get; protected set; }

        /// <summary>
        /// The key of <see cref="SimulationProcess"/>. Не может быть <see langword="null"/>.
        /// </summary>
        public long? SimulationProcessId
        {
            // The key and the navigation property share one ownership object so they stay
            // consistent.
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

        /// <summary>
        /// Name is not mapped, so it is not saved and is empty after loading unless set in code.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public string Name { get; set; }
        #endregion

        //------------------------------------------------------------------------------
        #region Attributes
        private static Expression<Func<WCDetail, SimulationProcess>> ownerProperty = t => t.SimulationProcess;
        #endregion
    }
}
