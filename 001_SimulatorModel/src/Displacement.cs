/*
 * Models a displacement operation as a list of fluids to pump plus a list of pumping modes, each
 * mode starting once a given cumulative volume has been pumped. The total volume is the sum of the
 * fluid volumes. Mode volumes, strokes and durations are derived from that total, and the
 * operation's duration is the sum of the mode durations. During simulation, elapsed time is mapped
 * to an active mode to set the flow rate, and to a pumped volume that is split across the fluids
 * in order to add mud records. The circulation volume is cached in InternalCirculationVolume.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Linq.Expressions;
using CalcLibrary;
using CalcLibrary.Drilling;
using CalcLibrary.WellDesign;
using EFCore;
using EFCore.ValidationExt;

namespace SimulatorModel
{
	[CustomValidation(typeof(Displacement), "Displacement_BitPosition")]
	[Table("DO_Displacement")]
	[DisplayNameRes(typeof(Properties.Resources), "Displacement")]
	public class Displacement : DrillingOperation, IPumpingModeOwner
	{
		public Displacement()
		{
			// Both lists receive an owner setter, so each added item points back to this
			// displacement; modes use DisplacementModes, which keeps the first mode starting at
			// zero.
			_Modes = new DisplacementModes(this, modesProperty, (t, v) => t.Owner = v);
			_FluidsToBePumped = new EFList<Displacement, DisplacementFluid>(this, ftbpProperty, (t, v) => t.Owner = v);
		}

		// ReSharper disable once InconsistentNaming
		public double? InternalCirculationVolume { get; set; }

		/// <summary>
		/// When copying into a simulation, the circulation volume is computed from a project source
		/// or copied as cached from a simulation source; any other case leaves it unchanged.
		/// </summary>
		public override void ReadFrom(CustomEFObject aDataSource, ReadContext aLinksSource, Func<CustomEFObject, string, bool> aSkip = null)
		{
			base.ReadFrom(aDataSource, aLinksSource, aSkip);
			if (DrillingProcess is SimulationProcess)
			{
				if (((Displacement) aDataSource).DrillingProcess is ProjectDrillingProcess)
				{
					InternalCirculationVolume = ((Displacement) aDataSource).GetCirculationVolume();
				}
				else if (((Displacement) aDataSource).DrillingProcess is SimulationProcess)
					InternalCirculationVolume = ((Displacement) aDataSource).InternalCirculationVolume;
			}
		}

		/// <summary>
		/// Inside a simulation it returns the cached value, then the well construction's value,
		/// then 0. For a project it builds a well construction offset by the depth difference,
		/// computes the volume there and caches it.
		/// </summary>
		public double GetCirculationVolume()
		{
			if (DrillingProcess is SimulationProcess)
			{
				if (InternalCirculationVolume != null) return InternalCirculationVolume.Value;
				if (((SimulationProcess) DrillingProcess).WellConstruction != null)
					return ((SimulationProcess) DrillingProcess).WellConstruction.GetCirculationVolume();
			}
			else if (DrillingProcess is ProjectDrillingProcess)
			{
				// if DrillingProcess is project
				var lPrj = ((ProjectDrillingProcess) DrillingProcess).Project;
				var lC = new WellConstruction();
				CalcLibrary.WellDesign.WellConstruction lLocalProject = Project.BuildWellConstruction(lPrj, null, _InitialDepth - DrillingProcess._InitialDepth);
				lLocalProject.FillIntervals();
				WellConstruction.ReadData(lC,
				                          lPrj.Rig.SurfaceEquipment,
				                          lLocalProject.Intervals,
				                          (DrillingProcess as SimulationProcess).Column,
				                          GetBitPosition(TimeSpan.Zero));
				InternalCirculationVolume = lC.GetCirculationVolume();
				return InternalCirculationVolume.Value;
			}
			return 0;
		}

		[Browsable(false)]
		public double _CirculationVolume
		{
			// GetCalculated may yield null, which is shown as 0.
			get { return GetCalculated<double>(GetCirculationVolume) ?? 0d; }
		}

		[NotMapped]
		[DisplayNameRes(typeof(Properties.Resources), "EstimatedCirculationVolume")]
		public double CirculationVolume
		{
			get { return GetMeasured(_CirculationVolume, 5000L); }
		}

		[Browsable(false)]
		public EFList<Displacement, PumpingMode> _Modes { get; private set; }

		[NotMapped]
		[DisplayNameRes(typeof(Properties.Resources), "Modes")]
		public EFList<Displacement, PumpingMode> Modes
		{
			get
			{
				_Modes.LoadData();
				return _Modes;
			}
		}

		/// <summary>
		/// These expressions name the backing collections that the EFList instances are bound to.
		/// </summary>
		private static Expression<Func<Displacement, ICollection<PumpingMode>>> modesProperty = t => t._Modes;

		public double GetVolumeToBePumped()
		{
			// Sums the raw fluid volumes; an empty list gives 0.
			return FluidsToBePumped.Sum(t => t._Volume);
		}

		public double _VolumeToBePumped
		{
			get { return GetCalculated<double>(GetVolumeToBePumped) ?? 0d; }
		}

		public double VolumeToBePumped
		{
			get { return GetMeasured(_VolumeToBePumped, 5000L); }
		}

		public override TimeSpan _OperationDuration
		{
			// Example: modes lasting 10 and 5 minutes give a 15-minute operation.
			get { return TimeSpan.FromSeconds(Modes.Sum(t => t._Duration.TotalSeconds)); }
		}

		/// <summary>
		/// Turns elapsed time into a pumped volume and records it as pumped muds, fluid by fluid in
		/// list order.
		/// </summary>
		public override void AddMudData(TimeSpan aAtTime, SimulationProcess aSP)
		{
			if (aAtTime > _OperationDuration) aAtTime = _OperationDuration;
			var lVolToPump = 0d;
			foreach (var lMode in Modes)
			{
				// Fully elapsed modes add their whole volume. The mode still running adds its flow
				// rate times the elapsed minutes, e.g. 4 minutes at 2 per minute adds 8.
				if (lMode._Duration <= aAtTime)
				{
					lVolToPump += lMode.GetVolumeToBePumped();
					aAtTime -= lMode._Duration;
				}
				else
				{
					lVolToPump += lMode._FlowRate * aAtTime.TotalMinutes;
					break;
				}
			}
			// Example: fluids of 20 and 30 with 35 pumped give records of 20 and 15; the remaining
			// volume then drops below zero and the loop ends.
			foreach (var lVolF in FluidsToBePumped)
			{
				if (lVolToPump <= 0) return;
				var lMP = aSP.PumpedMuds.Add(true);
				lMP._Volume = Math.Min(lVolF._Volume, lVolToPump);
				lMP.ReadFrom(lVolF.Fluid, new ReadContext(lVolF.Fluid, aSP.Project.Context));
				lMP._Name = lVolF.Fluid.FluidType.Name;
				lVolToPump -= lVolF._Volume;
			}
		}

		/// <summary>
		/// Subtracts each mode's duration from the time since the active operation started, e.g.
		/// with modes of 10 and 5 minutes, 12 minutes in leaves 2, so the second mode is active.
		/// Past the end it returns the last mode, and outside a simulation it returns null.
		/// </summary>
		private PumpingMode GetActiveMode()
		{
			if (DrillingProcess is SimulationProcess)
			{
				var
					lTimeFromStart = ((SimulationProcess)DrillingProcess).Position - ((SimulationProcess) DrillingProcess).ActiveOperationStartTime;
				foreach (var lMode in Modes)
				{
					if (lMode._Duration >= lTimeFromStart)
						return lMode;
					lTimeFromStart = lTimeFromStart - lMode._Duration;
				}
				return Modes.LastOrDefault();
			}
			return null;
		}

		/// <summary>
		/// Picks the last mode whose start is strictly below the pumped volume; with exactly zero
		/// pumped no mode qualifies and null is returned.
		/// </summary>
		public PumpingMode GetActiveMode(double aPumpedVolume)
		{
			return Modes.LastOrDefault(t => t._TurnOnAfter < aPumpedVolume);
		}

		internal override void Write(DrillingParameters aDrillingParameters)
		{
			// Flow rate follows the active mode when there is one, while RPM and ROP are always
			// set to zero.
			var lMode = GetActiveMode();
			if (lMode != null) aDrillingParameters._FlowRate = lMode._FlowRate;
				aDrillingParameters._RPM = 0;
			aDrillingParameters._ROP = 0;
		}

		public override string OperationName
		{
			get { return Properties.Resources.Displacement; }
		}

		public override string Description
		{
			get
			{
				// Lists every fluid's text, joined by "; ", after the operation name.
				return FluidsToBePumped.Count == 0
					? Properties.Resources.Displacement
					: string.Format("{0}: {1}",
					                Properties.Resources.Displacement,
					                string.Join("; ", FluidsToBePumped.Select(t => t.ToString()).ToArray()));
			}
		}

		/// <summary>
		/// Pump output comes from the rig for a project and from the simulation itself otherwise;
		/// any other process throws.
		/// </summary>
		double IPumpingModeOwner._PumpsOutputPerStroke
		{
			get
			{
				if (DrillingProcess is ProjectDrillingProcess)
					return ((ProjectDrillingProcess) DrillingProcess).Project.Rig._PumpsOutputPerStroke;
				if (DrillingProcess is SimulationProcess)
					return ((SimulationProcess) DrillingProcess)._PumpsOutputPerStroke;
				throw new NotImplementedException();
			}
		}

		/// <summary>
		/// The last mode's volume runs up to the total, so a change of total refreshes that last
		/// item and re-announces Modes.
		/// </summary>
		public override void _PropertyChanged(PropertyChangedEventArgs aProperty)
		{
			base._PropertyChanged(aProperty);
			// ReSharper disable once PossibleNullReferenceException
			if (aProperty.PropertyName.Equals("VolumeToBePumped"))
			{
				Modes.OnListChanged(ListChangedType.ItemChanged, Modes.Count - 1);
				_PropertyChanged(new SkipItemChanged("Modes"));
			}
		}

		private static Expression<Func<Displacement, ICollection<DisplacementFluid>>> ftbpProperty = t => t._FluidsToBePumped;

		[Browsable(false)]
		public EFList<Displacement, DisplacementFluid> _FluidsToBePumped { get; private set; }

		[NotMapped]
		[DisplayNameRes(typeof(Properties.Resources), "FluidsToBePumped")]
		[DescriptionRes(typeof(Properties.Resources), "FluidsToBePumpedDesc")]
		[ListIsEmpty]
		public EFList<Displacement, DisplacementFluid> FluidsToBePumped
		{
			get
			{
				_FluidsToBePumped.LoadData();
				return _FluidsToBePumped;
			}
		}

		// ReSharper disable once UnusedMember.Global
		// ReSharper disable once InconsistentNaming
		public static ValidationResult Displacement_BitPosition(Displacement value, ValidationContext context)
		{
			// The bit must sit at the operation's initial depth at time zero.
			if (value._InitialDepth != value.GetBitPosition(TimeSpan.Zero))
				return new ValidationResult(Properties.Resources.ToSimulateDislacementBitPositionEqualBottom);
			return null;
		}
	}
}
