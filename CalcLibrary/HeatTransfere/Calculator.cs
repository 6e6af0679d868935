using System;
using System.Collections.Generic;

namespace CalcLibrary.HeatTransfere
{
	/// <summary>What fills a cell of the heat-transfer grid.</summary>
	public enum eCellType
	{
		InsidePipe,
		Casing,
		Annular,
		Rock,
		Atmosphere
	}

	/// <summary>Material of one grid cell: density (lb/ft³), specific heat capacity (Btu/(lb·°F)) and thermal conductivity (Btu/(h·ft·°F)).</summary>
	public struct InitialData
	{
		public eCellType Type { get; set; }
		public double Density { get; set; }
		public double HeatCapacity { get; set; }
		public double ThermConduc { get; set; }
	}

	/// <summary>
	/// The well as the heat-transfer calculator sees it, in feet, ft³/h, psi, °F, ft·lbf and rpm.
	/// </summary>
	public interface IDataSource
	{
		/// <summary>Pipe inner radius, pipe outer radius and hole radius.</summary>
		List<double> GetRadiuses();
		double GetMaxDepth();
		double GetDepth();
		double GetFlowRate();
		/// <summary>Fills the material of the cell at a depth and a radial distance from the well axis.</summary>
		void FillInitialData(double aDepth, double aDistance, ref InitialData aInitialData);
		/// <summary>Undisturbed temperature at a depth and distance; at zero depth and distance, the mud inlet temperature.</summary>
		double GetTemperature(double aDepth, double aDistance);
		double GetAnnularPressureLoss(double aTop, double aBottom);
		double GetDrillStringPressureLoss(double aTop, double aBottom);
		Hydraulic.IRPMData GetAnnularMudData(double aDepth);
		Hydraulic.IRPMData GetInsidePipeMudData(double aDepth);
		double GetRPM();
		double GetMotorRPM();
		double GetROP();
		double GetTorque();
		double GetTorqueOnBit();
	}

	/// <summary>
	/// Transient temperatures of a circulating well on a depth × radius grid: row i lies at depth
	/// i·DepthStep; the columns are the inside of the pipe, the pipe wall, the annulus and rock
	/// rings that each double the radius of the one before, the last ring held at its undisturbed
	/// temperature. Mud flows down the pipe from the inlet to the lowest pipe cell and back up the
	/// annulus; heat moves by conduction between neighbouring cells and by the flow, and the
	/// pressure losses and the rotation of the string are turned into heat.
	/// </summary>
	public class Calculator
	{
		private const int RockRings = 8;
		private const int PipeColumn = 0;
		private const int AnnulusColumn = 2;
		/// <summary>Btu in one ft·lbf.</summary>
		private const double BtuPerFtLbf = 1.0 / 778.169;

		private InitialData[,] cells;
		private double[] bounds;
		private double[] centres;

		public IDataSource DataSource { get; set; }

		/// <summary>Height of a grid row, ft.</summary>
		public double DepthStep { get; set; } = 30;

		/// <summary>Temperatures (°F) by row and column.</summary>
		public double[,] CurrTemp { get; private set; }

		private int Rows { get { return CurrTemp.GetLength(0); } }
		private int Columns { get { return CurrTemp.GetLength(1); } }

		/// <summary>Builds the grid down to the maximum depth and fills it with materials and undisturbed temperatures.</summary>
		public void InitializeData()
		{
			List<double> radiuses = DataSource.GetRadiuses();
			int columns = AnnulusColumn + 1 + RockRings;
			bounds = new double[columns + 1];
			centres = new double[columns];
			for (int j = 1; j <= columns; j++)
			{
				double bound = j <= radiuses.Count ? radiuses[j - 1] : bounds[j - 1] * 2;
				bounds[j] = Math.Max(bound, bounds[j - 1] + 1e-3);
			}
			for (int j = 0; j < columns; j++)
				centres[j] = (bounds[j] + bounds[j + 1]) / 2;

			int rows = (int)Math.Ceiling(DataSource.GetMaxDepth() / DepthStep) + 1;
			cells = new InitialData[rows, columns];
			CurrTemp = new double[rows, columns];
			for (int i = 0; i < rows; i++)
				for (int j = 0; j < columns; j++)
				{
					DataSource.FillInitialData(i * DepthStep, centres[j], ref cells[i, j]);
					CurrTemp[i, j] = DataSource.GetTemperature(i * DepthStep, centres[j]);
				}
		}

		/// <summary>Advances the temperatures by <paramref name="aSeconds"/> seconds.</summary>
		public void Execute(long aSeconds)
		{
			int rows = Rows, columns = Columns;
			double flowRate = DataSource.GetFlowRate();
			double inlet = DataSource.GetTemperature(0, 0);
			int bit = -1;
			for (int i = 0; i < rows; i++)
				if (cells[i, PipeColumn].Type == eCellType.InsidePipe)
					bit = i;
			bool circulating = (flowRate > 0) && (bit >= 0);

			var capacity = new double[rows, columns];
			var radial = new double[rows, columns];
			var vertical = new double[rows, columns];
			var flow = new double[rows, columns];
			var source = new double[rows, columns];
			for (int i = 0; i < rows; i++)
				for (int j = 0; j < columns; j++)
				{
					InitialData c = cells[i, j];
					double area = Math.PI * (bounds[j + 1] * bounds[j + 1] - bounds[j] * bounds[j]);
					capacity[i, j] = c.Density * c.HeatCapacity * area * DepthStep;
					if (j + 1 < columns)
						radial[i, j] = 2 * Math.PI * DepthStep / (Math.Log(bounds[j + 1] / centres[j]) / c.ThermConduc + Math.Log(centres[j + 1] / bounds[j + 1]) / cells[i, j + 1].ThermConduc);
					if (i + 1 < rows)
						vertical[i, j] = area / (DepthStep / 2 / c.ThermConduc + DepthStep / 2 / cells[i + 1, j].ThermConduc);
					if (circulating && (i <= bit) && ((j == PipeColumn) || (j == AnnulusColumn)))
						flow[i, j] = flowRate * c.Density * c.HeatCapacity;
				}

			if (circulating)
			{
				// Friction heat: psi·ft³ is 144 ft·lbf.
				for (int i = 0; i <= bit; i++)
				{
					double top = Math.Max(0, (i - 0.5) * DepthStep), bottom = (i + 0.5) * DepthStep;
					source[i, PipeColumn] += DataSource.GetDrillStringPressureLoss(top, bottom) * flowRate * 144 * BtuPerFtLbf;
					source[i, AnnulusColumn] += DataSource.GetAnnularPressureLoss(top, bottom) * flowRate * 144 * BtuPerFtLbf;
				}
			}
			// Rotation heat: torque times 2π·rpm, per hour; the string's along the annulus, the bit's at the bit.
			if (bit >= 0)
			{
				double stringHeat = DataSource.GetTorque() * 2 * Math.PI * DataSource.GetRPM() * 60 * BtuPerFtLbf;
				for (int i = 0; i <= bit; i++)
					source[i, AnnulusColumn] += stringHeat / (bit + 1);
				source[bit, AnnulusColumn] += DataSource.GetTorqueOnBit() * 2 * Math.PI * DataSource.GetMotorRPM() * 60 * BtuPerFtLbf;
			}

			// The explicit scheme is stable while no cell gives away more heat in a step than it holds.
			double maxStep = double.MaxValue;
			for (int i = 0; i < rows; i++)
				for (int j = 0; j < columns - 1; j++)
				{
					double outflow = radial[i, j] + (j > 0 ? radial[i, j - 1] : 0) + vertical[i, j] + (i > 0 ? vertical[i - 1, j] : 0) + flow[i, j];
					if (outflow > 0)
						maxStep = Math.Min(maxStep, capacity[i, j] / outflow);
				}
			double hours = aSeconds / 3600.0;
			int steps = Math.Max(1, (int)Math.Ceiling(hours / (0.9 * maxStep)));
			double dt = hours / steps;

			for (int s = 0; s < steps; s++)
			{
				double[,] t = CurrTemp, next = (double[,])t.Clone();
				for (int i = 0; i < rows; i++)
					for (int j = 0; j < columns - 1; j++)
					{
						double heat = source[i, j];
						if (j + 1 < columns) heat += radial[i, j] * (t[i, j + 1] - t[i, j]);
						if (j > 0) heat += radial[i, j - 1] * (t[i, j - 1] - t[i, j]);
						if (i + 1 < rows) heat += vertical[i, j] * (t[i + 1, j] - t[i, j]);
						if (i > 0) heat += vertical[i - 1, j] * (t[i - 1, j] - t[i, j]);
						if (flow[i, j] > 0)
						{
							double upstream = j == PipeColumn
								? (i == 0 ? inlet : t[i - 1, PipeColumn])
								: (i == bit ? t[bit, PipeColumn] : t[i + 1, AnnulusColumn]);
							heat += flow[i, j] * (upstream - t[i, j]);
						}
						if (capacity[i, j] > 0)
							next[i, j] = t[i, j] + dt * heat / capacity[i, j];
					}
				CurrTemp = next;
			}
		}

		/// <summary>With no circulation the outlet, the top of the annulus, takes the undisturbed temperature at its depth.</summary>
		public void ResetLastColumnTemp()
		{
			CurrTemp[0, AnnulusColumn] = DataSource.GetTemperature(0, centres[AnnulusColumn]);
		}

		/// <summary>Temperature (°F) inside the pipe at a depth (ft).</summary>
		public double GetTempInsidePipe(double aDepth)
		{
			return GetTemp(PipeColumn, aDepth);
		}

		/// <summary>Temperature (°F) in the annulus at a depth (ft).</summary>
		public double GetTempAnnularSection(double aDepth)
		{
			return GetTemp(AnnulusColumn, aDepth);
		}

		private double GetTemp(int aColumn, double aDepth)
		{
			int i = Math.Max(0, Math.Min(Rows - 2, (int)Math.Floor(aDepth / DepthStep)));
			if (Rows == 1)
				return CurrTemp[0, aColumn];
			return Interpolation.Calculator.Linear(i * DepthStep, CurrTemp[i, aColumn], (i + 1) * DepthStep, CurrTemp[i + 1, aColumn], Math.Min(aDepth, (Rows - 1) * DepthStep));
		}
	}
}
