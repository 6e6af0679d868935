/*
 * Persists one set of nine factors, A through I, keyed by a specific gravity and owned by a Fluid.
 * Each value is kept in an underscore-prefixed column hidden from property grids. A NotMapped
 * public twin with a localized display name reads that column and writes back through SetValue.
 * The link to the owner is held by an EFOwnership object built in the constructor from a static
 * expression for Owner and the fluid's ExpansionFactors collection, and OwnerId and Owner both
 * read and write through it.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Linq.Expressions;
using EFCore;
using EFCore.ValidationExt;
using CalcLibrary;
using System.Data.Entity.ModelConfiguration;
using CalcLibrary.PVT;
using CalcLibrary.Interpolation;
using Schema = System.ComponentModel.DataAnnotations.Schema;

namespace SimulatorModel
{
    public class FluidExpansionFactors : CustomEFObject, IFactors
    {
        public FluidExpansionFactors()
        {
            // ownerProperty is static readonly, so it is already set when this instance
            // constructor runs; the lambda names the collection on the owning Fluid that this
            // object belongs to.
            _Owner = new EFOwnership<Fluid, FluidExpansionFactors>(this, ownerProperty, v => v.ExpansionFactors);
        }

        #region Properties

        public EFOwnership<Fluid, FluidExpansionFactors> _Owner { get; private set; }

        /// <summary>
        /// OwnerId is column 2 and _SpecificGravity column 1 of the unique index IX_FEF_SpGr, so
        /// one fluid cannot hold two factor sets with the same specific gravity; the value itself
        /// lives in _Owner, not in a backing field here.
        /// </summary>
        [Schema.Index("IX_FEF_SpGr", 2, IsUnique = true)]
        public long? OwnerId { get => _Owner.OwnerId; set => _Owner.OwnerId = value; }

        public Fluid Owner { get => _Owner.Owner; set => _Owner.Owner = value; }

        #region Initial oil density

        [Browsable(false)]
        [Schema.Index("IX_FEF_SpGr", 1, IsUnique = true)]
        public double _SpecificGravity { get; set; }

        [Schema.NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "SpecificGravity")]
        public double SpecificGravity { get => _SpecificGravity; set => SetValue(SpecificGravity, value, v => _SpecificGravity = v); }

        #endregion

        #region FactorA

        [Browsable(false)]
        public double _A { get; set; }

        [Schema.NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "FactorA")]
        public double A { get => _A; set => SetValue(A, value, v => _A = v); }

        #endregion

        #region FactorB

        [Browsable(false)]
        public double _B { get; set; }

        [Schema.NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "FactorB")]
        public double B { get => _B; set => SetValue(B, value, v => _B = v); }

        #endregion

        #region FactorC

        [Browsable(false)]
        public double _C { get; set; }

        [Schema.NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "FactorC")]
        public double C { get => _C; set => SetValue(C, value, v => _C = v); }

        #endregion

        #region FactorD

        [Browsable(false)]
        public double _D { get; set; }

        [Schema.NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "FactorD")]
        public double D { get => _D; set => SetValue(D, value, v => _D = v); }

        #endregion

        #region FactorE

        [Browsable(false)]
        public double _E { get; set; }

        [Schema.NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "FactorE")]
        public double E { get => _E; set => SetValue(E, value, v => _E = v); }

        #endregion

        #region FactorF

        [Browsable(false)]
        public double _F { get; set; }

        [Schema.NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "FactorF")]
        public double F { get => _F; set => SetValue(F, value, v => _F = v); }

        #endregion

        #region FactorG

        [Browsable(false)]
        public double _G { get; set; }

        [Schema.NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "FactorG")]
        public double G { get => _G; set => SetValue(G, value, v => _G = v); }

        #endregion

        #region FactorH

        [Browsable(false)]
        public double _H { get; set; }

        [Schema.NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "FactorH")]
        public double H { get => _H; set => SetValue(H, value, v => _H = v); }

        #endregion

        #region FactorI

        [Browsable(false)]
        public double _I { get; set; }

        [Schema.NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "FactorI")]
        public double I { get => _I; set => SetValue(I, value, v => _I = v); }

        #endregion

        #endregion

        #region Static readonly   

        /// <summary>
        /// Passed to EFOwnership in the constructor to name the Owner navigation property.
        /// </summary>
        private static readonly Expression<Func<FluidExpansionFactors, Fluid>> ownerProperty = t => t.Owner;

        #endregion
    }
}
