/*
 * Drilling activity with the bit at a set depth: the bit position is _Depth and the progress is
 * _Depth minus the initial depth, whatever time is passed.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using EFCore;
using SimulatorModel.Properties;

namespace SimulatorModel
{
	public class OptDrilling : SampleDrilling
	{
		public override double GetDrillingProgress(TimeSpan aAtTime)
		{
			return _Depth - _InitialDepth;
		}

		public override double GetBitPosition(TimeSpan aAtTime)
		{
			return _Depth;
		}

		public double _Depth { get; set; }

		public double Depth
		{
			get
			{
				return GetMeasured(_Depth, 1000);
			}
		}
	}
}
