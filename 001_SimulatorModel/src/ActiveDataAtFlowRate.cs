/*
 * Editable flow-rate row kept in a BitJetsOptimization's _Results list, which also splits its
 * total flow area into variable nozzle sizes. When FlowRate changes, _PropertyChanged first copies
 * a stored DataAtFlowRate with the same rate. Without one, it reruns the owner's calculator at the
 * new rate and reads the results, or it restores the old rate and records the error.
 * UpdateNozzlesData then rebuilds Nozzles, and the indexer reports the recorded error against the
 * FlowRate column.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Linq.Expressions;
using CalcLibrary;
using CalcLibrary.Hydraulic;
using EFCore;
using SimulatorModel.Properties;

namespace SimulatorModel
{
	public class ActiveDataAtFlowRate : CustomDataAtFlowRate<ActiveDataAtFlowRate>
	{
		/// <summary>
		/// Both static members feed the constructor: the expression locates the nozzle collection
		/// and the delegate locates the owner's results list.
		/// </summary>
		private static Expression<Func<ActiveDataAtFlowRate, ICollection<VariableBitJet>>> ANsProperty = (Expression<Func<ActiveDataAtFlowRate, ICollection<VariableBitJet>>>)(t => t._Nozzles);

		private static Func<BitJetsOptimization, IList<ActiveDataAtFlowRate>> childsListProperty = (Func<BitJetsOptimization, IList<ActiveDataAtFlowRate>>)((BitJetsOptimization t) => t._Results);

		[Browsable(false)]
		public EFList<ActiveDataAtFlowRate, VariableBitJet> _Nozzles { get; private set; }

		[NotMapped, DisplayNameRes(typeof(Resources), "AdditionalNozzles")]
		public EFList<ActiveDataAtFlowRate, VariableBitJet> Nozzles
		{
			get
			{
				// Every read calls LoadData, so callers reach the list through this property
				// rather than through _Nozzles.
				_Nozzles.LoadData();
				return _Nozzles;
			}
		}

		public void UpdateNozzlesData()
		{
			// The list is cleared first, so a zero or negative remainder leaves no variable
			// nozzles.
			Nozzles.DeleteAll();
			// Fixed nozzle areas plus the central nozzle's disk area are taken from TFA. Example:
			// a TFA of 0.8 with 0.3 fixed and 0.1 central leaves 0.4 to split.
			double undersized = Owner.FixedNozzles.Sum((Func<BOBitJet, double>)((BOBitJet t) => t._FlowArea));
			undersized += Area.Disk(Owner._CentralNozzleSize);
			double variableArea = _TFA - undersized;
			if (variableArea <= 0.0)
			{
				return;
			}
			// Equal sizes from the optimizer are grouped, so three nozzles of one size become a
			// single row with quantity 3.
			foreach (IGrouping<double, double> item in CalcLibrary.Hydraulic.Calculator.Bit.JetsSizeOptimization(variableArea, Owner._VariableNozzlesCount).GroupBy((Func<double, double>)((double t) => t)))
			{
				VariableBitJet variableBitJet = Nozzles.Add(true);
				variableBitJet._Size = item.Key;
				variableBitJet._Quantity = item.Count();
			}
			// These notifications are not raised when the early return above is taken.
			_PropertyChanged("Nozzles");
			_PropertyChanged("TotalNumberOfNozzles");
			_PropertyChanged("VariableFlowArea");
		}

		[NotMapped, Browsable(false)]
		public double _VariableFlowArea
		{
			get
			{
				// Clamped at zero, so a TFA below the owner's constant area shows no variable
				// area.
				return Math.Max(0.0, _TFA - Owner._ConstantFlowArea);
			}
		}

		[NotMapped, DisplayNameRes(typeof(Resources), "VariableNozzlesFlowArea")]
		public double VariableFlowArea
		{
			get
			{
				return GetMeasured(_VariableFlowArea, SimulatorContext.DomainIds.FlowArea);
			}
		}

		[Browsable(false), NotMapped]
		public int _TotalNumberOfNozzles
		{
			get
			{
				int count = Nozzles.Sum((Func<VariableBitJet, int>)((VariableBitJet t) => t._Quantity));
				count += Owner.FixedNozzles.Sum((Func<BOBitJet, int>)((BOBitJet t) => t.Quantity));
				// The central nozzle counts as one only when its size is positive.
				if (Owner._CentralNozzleSize > 0.0)
				{
					count++;
				}
				return count;
			}
		}

		[DisplayNameRes(typeof(Resources), "TotalNumberOfNozzles")]
		public int TotalNumberOfNozzles
		{
			get
			{
				return _TotalNumberOfNozzles;
			}
		}

		public ActiveDataAtFlowRate()
		{
			_Owner = new EFOwnership<BitJetsOptimization, ActiveDataAtFlowRate>(this, ownerProperty, childsListProperty);
			_Nozzles = new EFList<ActiveDataAtFlowRate, VariableBitJet>(this, ANsProperty, (Action<VariableBitJet, ActiveDataAtFlowRate>)delegate(VariableBitJet t, ActiveDataAtFlowRate v)
			{
				t.Owner = v;
			});
		}

		public override void _PropertyChanged(PropertyChangedEventArgs aProperty)
		{
			base._PropertyChanged(aProperty);
			// Only FlowRate edits lead to the lookup and recalculation below.
			if (!aProperty.PropertyName.Equals("FlowRate"))
			{
				return;
			}
			// Exact equality on the displayed flow rate picks a precomputed row.
			DataAtFlowRate dataAtFlowRate = Owner.DataByFlowRate.FirstOrDefault((Func<DataAtFlowRate, bool>)((DataAtFlowRate t) => t.FlowRate == FlowRate));
			if (dataAtFlowRate != null)
			{
				ReadFrom(dataAtFlowRate, null, null);
				_CalculationError = string.Empty;
			}
			else
			{
				(Owner.Calculator.CurrentActivity as OptDrilling)._FlowRate = _FlowRate;
				// Recalculate runs with the flow rate just written into the calculator's
				// OptDrilling activity, and on success its results are copied here.
				if (Owner.Calculator.Recalculate(false))
				{
					ReadData(Owner.Calculator);
					_CalculationError = string.Empty;
				}
				else
				{
					// On failure the flow rate is reset, and the calculator's last error, if there
					// is one, becomes the FlowRate message.
					Reset("_FlowRate");
					if (Owner.Calculator.Errors.LastOrDefault() != null)
					{
						_CalculationError = Owner.Calculator.Errors.LastOrDefault()._Description;
					}
				}
			}
			UpdateNozzlesData();
			// Any flow-rate edit switches the owner to manual optimization.
			Owner._OptimizationWay = OptimizationWay.Manual;
			// An empty property name notifies every property, both here and on the summary.
			_PropertyChanged(string.Empty);
			HydraulicsSummary._PropertyChanged(string.Empty);
		}

		[Browsable(false), NotMapped]
		public string _CalculationError { get; set; }

		public override string this[string columnName]
		{
			get
			{
				if (columnName.Equals("FlowRate"))
				{
					// The stored calculation error is what data-binding validation shows for the
					// FlowRate field.
					return _CalculationError;
				}
				return base[columnName];
			}
		}
	}
}
