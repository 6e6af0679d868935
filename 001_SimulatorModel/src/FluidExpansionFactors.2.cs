/*
 * Stores one row of nine coefficients, A to I, for one specific gravity of a fluid. The row is
 * owned by a Fluid through its ExpansionFactors collection, via an EFOwnership created per
 * instance that OwnerId and Owner both pass through. The unique index IX_FEF_SpGr has
 * SpecificGravity as column 1 and OwnerId as column 2, so one fluid cannot hold two rows with the
 * same specific gravity. Each value pairs a hidden mapped backing field with a NotMapped display
 * property whose setter calls SetValue.
 */
using System;
using EFCore;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;
using SimulatorModel.Properties;
using System.ComponentModel.DataAnnotations;
using EFCore.ValidationExt;
using CalcLibrary.PVT;
using CalcLibrary.Interpolation;

namespace SimulatorModel
{
	public class FluidExpansionFactors : CustomEFObject, IFactors
	{
		/// <summary>
		/// Owner navigation expression, handed with t =&gt; t.ExpansionFactors to the EFOwnership
		/// in the constructor.
		/// </summary>
		static System.Linq.Expressions.Expression<Func<FluidExpansionFactors, Fluid>> ownerProperty =
				t => t.Owner;
		public FluidExpansionFactors()
		{
			//Owner associations
			_Owner = new EFCore.EFOwnership<Fluid, FluidExpansionFactors>(this, ownerProperty, t => t.ExpansionFactors);
		}
		#region PROPERTIES
		/// <summary>
		/// Has a private setter and is assigned only in the constructor; OwnerId and Owner both
		/// dereference it.
		/// </summary>
		public EFOwnership<Fluid, FluidExpansionFactors> _Owner { get; private set; }
		[Index("IX_FEF_SpGr", 2, IsUnique = true)]
		public long? OwnerId
		{
			get { return _Owner.OwnerId; }
			set { _Owner.OwnerId = value; }
		}
		public Fluid Owner { get { return _Owner.Owner; } set { _Owner.Owner = value; } }

		[Index("IX_FEF_SpGr", 1, IsUnique = true)]
		[Browsable(false)]
		public double _SpecificGravity { get; set; }
		[NotMapped]
		[DisplayNameRes(typeof(Resources), "SpecificGravity")]
		public double SpecificGravity
		{
			get { return _SpecificGravity; }
			set
			{
				SetValue(SpecificGravity, value,
					(v) =>
					{
						_SpecificGravity = v;
					});
			}
		}
		[Browsable(false)]
		public double _A { get; set; }
		[NotMapped]
		[DisplayNameRes(typeof(Resources), "FactorA")]
		public double A
		{
			get { return _A; }
			set
			{
				SetValue(A, value,
					(v) =>
					{
						_A = v;
					});
			}
		}
		[Browsable(false)]
		public double _B { get; set; }
		[NotMapped]
		[DisplayNameRes(typeof(Resources), "FactorB")]
		public double B
		{
			get { return _B; }
			set
			{
				SetValue(B, value,
					(v) =>
					{
						_B = v;
					});
			}
		}
		[Browsable(false)]
		public double _C { get; set; }
		[NotMapped]
		[DisplayNameRes(typeof(Resources), "FactorC")]
		public double C
		{
			get { return _C; }
			set
			{
				SetValue(C, value,
					(v) =>
					{
						_C = v;
					});
			}
		}
		[Browsable(false)]
		public double _D { get; set; }
		[NotMapped]
		[DisplayNameRes(typeof(Resources), "FactorD")]
		public double D
		{
			get { return _D; }
			set
			{
				SetValue(D, value,
					(v) =>
					{
						_D = v;
					});
			}
		}
		[Browsable(false)]
		public double _E { get; set; }
		[NotMapped]
		[DisplayNameRes(typeof(Resources), "FactorE")]
		public double E
		{
			get { return _E; }
			set
			{
				SetValue(E, value,
					(v) =>
					{
						_E = v;
					});
			}
		}
		[Browsable(false)]
		public double _F { get; set; }
		[NotMapped]
		[DisplayNameRes(typeof(Resources), "FactorF")]
		public double F
		{
			get { return _F; }
			set
			{
				SetValue(F, value,
					(v) =>
					{
						_F = v;
					});
			}
		}
		[Browsable(false)]
		public double _G { get; set; }
		[NotMapped]
		[DisplayNameRes(typeof(Resources), "FactorG")]
		public double G
		{
			get { return _G; }
			set
			{
				SetValue(G, value,
					(v) =>
					{
						_G = v;
					});
			}
		}
		[Browsable(false)]
		public double _H { get; set; }
		[NotMapped]
		[DisplayNameRes(typeof(Resources), "FactorH")]
		public double H
		{
			get { return _H; }
			set
			{
				SetValue(H, value,
					(v) =>
					{
						_H = v;
					});
			}
		}
		[Browsable(false)]
		public double _I { get; set; }
		[NotMapped]
		[DisplayNameRes(typeof(Resources), "FactorI")]
		public double I
		{
			get { return _I; }
			set
			{
				SetValue(I, value,
					(v) =>
					{
						_I = v;
					});
			}
		} 
		#endregion
	}
}
