/*
 * Base for one fluid slot in the hole, recording an ordered position, a pumped volume and a linked
 * fluid definition. The fluid is held by a BFIHFluidLink, whose list of choices comes from the
 * subclass's GetAvailableFluids. Position changes are passed to the subclass's UpdatePosition so
 * it can reorder its owner's list. Volume is checked by the PumpedVolume custom validator.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;
using EFCore;
using System.ComponentModel.DataAnnotations;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace SimulatorModel
{
    [DisplayNameRes(typeof(Properties.Resources), "FluidInHole")]
    public abstract class BaseFluidInHole : CustomEFObject, IPositional
    {
        public BaseFluidInHole()
        {
            // Built in the constructor because _FluidId, _Fluid and Fluid all dereference the
            // link.
            FluidLink = new BFIHFluidLink(this);
        }

        [Browsable(false)]
        public int _Position { get; set; }

        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "Position")]
        public int Position { get { return _Position; } set { UpdatePosition(value); } }

        protected abstract void UpdatePosition(int value);

        [Browsable(false)]
        public double _Volume { get; set; }

        [NotMapped]
        [CustomValidation(typeof(BaseFluidInHole), "PumpedVolume")]
        [DisplayNameRes(typeof(Properties.Resources), "PumpedVolume")]
        public double Volume
        {
            get { return GetMeasured(() => _Volume, SimulatorContext.DomainIds.Volume); }
            set { SetMeasured(Volume, value, (v) => _Volume = v, SimulatorContext.DomainIds.Volume); }
        }

        [Browsable(false)]
        [NotMapped]
        public EFLink<BaseFluidInHole, FluidProperties> FluidLink { get; set; }

        [Browsable(false)]
        public long? _FluidId { get { return FluidLink.Id; } set { FluidLink.Id = value; } }

        /// <summary>
        /// The raw setter hands the value to OnContextLoad, whereas the public Fluid setter assigns
        /// FluidLink.Entity through SetValue.
        /// </summary>
        [Browsable(false)]
        public FluidProperties _Fluid { get { return FluidLink.Entity; } set { FluidLink.OnContextLoad(value); } }

        [NotMapped]
        [DisplayNameRes(typeof(Properties.Resources), "Fluid")]
        public FluidProperties Fluid { get { return _Fluid; } set { SetValue(_Fluid, value, (v) => FluidLink.Entity = v); } }

        internal abstract List<FluidProperties> GetAvailableFluids();

        public static ValidationResult PumpedVolume(double value, ValidationContext context)
        {
            BaseFluidInHole lObject = context.ObjectInstance as BaseFluidInHole;
            if (ValidatingByContext)
                return ValidationResult.Success;

            // Position 1 may have zero volume, but any other position needs a strictly positive
            // one: position 2 with 0 fails, position 1 with 0 passes. NaN also fails because the
            // comparison is false.
            if (!(value > 0) && lObject.Position != 1)
                return new ValidationResult(String.Format(Properties.Resources.ValueMustBeGreaterThanZero));

            return ValidationResult.Success;
        }

        public override string ToString()
        {
            // Falls back to the unknown-type text when either the fluid or its type is missing.
            return this.Fluid == null || this.Fluid.FluidType == null ? Properties.Resources.FluidOfUnknownType : this.Fluid.FluidType.Name;

        }
    }

    public class BFIHFluidLink : EFLink<BaseFluidInHole, FluidProperties>
    {
        public BFIHFluidLink(BaseFluidInHole aOwner) : base(aOwner, fluidProperty) { }

        private static Expression<Func<BaseFluidInHole, FluidProperties>> fluidProperty = t => t._Fluid;

        public override List<FluidProperties> AvailableEntities
        {
            // The choices are supplied by the owning row's subclass.
            get { return Owner.GetAvailableFluids(); }
        }

        #region GetAvailableEntities

        public Func<CustomEFObject, List<FluidProperties>> GetAvailableEntities { get; set; }

        #endregion GetAvailableEntities
    }
}
