using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace CalcLibrary.WellDesign
{
	/// <summary>
	/// The layout of a well: the overlapping elements added in drilling order (hole runs, casings,
	/// cement, riser) and, after <see cref="FillIntervals"/>, the hole as seen from inside.
	/// </summary>
	public class WellConstruction
	{
		/// <summary>The elements in the order they were added; they may overlap.</summary>
		public List<WCDetail> Details { get; } = new List<WCDetail>();

		/// <summary>
		/// Consecutive non-overlapping intervals from the top of the shallowest element down, each with
		/// the innermost wall at its depth; filled by <see cref="FillIntervals"/>.
		/// </summary>
		public List<WCDetail> Intervals { get; } = new List<WCDetail>();

		/// <summary>Adds a marine riser.</summary>
		public void AddRiser(double aTop, double aBottom, double aOD, double aID, object aSource)
		{
			Details.Add(new WCDetail(aTop, aBottom, aOD, aID, aSource, WCDetailType.Riser));
		}

		/// <summary>Adds a drilled (open) hole run of the given diameter.</summary>
		public void AddRun(double aTop, double aBottom, double aDiameter, object aSource)
		{
			Details.Add(new WCDetail(aTop, aBottom, aDiameter, aDiameter, aSource, WCDetailType.OpenHole));
		}

		/// <summary>Adds a casing section.</summary>
		public void AddCasingSection(double aTop, double aBottom, double aOD, double aID, object aSource)
		{
			Details.Add(new WCDetail(aTop, aBottom, aOD, aID, aSource, WCDetailType.Casing));
		}

		/// <summary>Adds cement behind a casing; it has no diameters of its own.</summary>
		public void AddCement(double aTop, double aBottom, object aSource)
		{
			Details.Add(new WCDetail(aTop, aBottom, 0, 0, aSource, WCDetailType.Cement));
		}

		/// <summary>
		/// Rebuilds <see cref="Intervals"/> from <see cref="Details"/>: between every two neighbouring
		/// boundaries the element with the smallest inner diameter (cement left out) gives the wall.
		/// Where no element covers the depth the interval has zero diameters. Neighbours with the same
		/// wall are joined.
		/// </summary>
		public void FillIntervals()
		{
			Intervals.Clear();
			var lWalls = Details.Where(t => t.DetailType != WCDetailType.Cement && t.Bottom > t.Top).ToList();
			var lBounds = lWalls.SelectMany(t => new[] { t.Top, t.Bottom }).Distinct().OrderBy(t => t).ToList();
			for (int i = 0; i < lBounds.Count - 1; i++)
			{
				double lTop = lBounds[i], lBottom = lBounds[i + 1], lMiddle = (lTop + lBottom) / 2;
				WCDetail lWall = lWalls.Where(t => t.Top <= lMiddle && t.Bottom >= lMiddle).OrderBy(t => t.ID).FirstOrDefault();
				WCDetail lLast = Intervals.LastOrDefault();
				if (lLast != null && lLast.Bottom == lTop && lWall != null && lLast.ID == lWall.ID && lLast.OD == lWall.OD
					&& lLast.DetailType == lWall.DetailType && lLast.Source == lWall.Source)
				{
					lLast.Bottom = lBottom;
					continue;
				}
				Intervals.Add(lWall == null ? new WCDetail(lTop, lBottom, 0, 0, null, WCDetailType.OpenHole)
					: new WCDetail(lTop, lBottom, lWall.OD, lWall.ID, lWall.Source, lWall.DetailType));
			}
		}

		/// <summary>
		/// Builds the annular spaces between hole sections and the pipe sections inside them. Both
		/// lists hold <see cref="IWCDetail"/> items. Each result runs between neighbouring boundaries of
		/// the two lists where a hole and a pipe both cover it: OD is the hole's inner diameter, ID the
		/// pipe's outer diameter and the type that of the hole section.
		/// </summary>
		public static List<WCDetail> BuildAnnulars(IList aHoleSections, IList aPipeSections)
		{
			var lHoles = aHoleSections.Cast<IWCDetail>().ToList();
			var lPipes = aPipeSections.Cast<IWCDetail>().ToList();
			var lBounds = lHoles.Concat(lPipes).SelectMany(t => new[] { t.Top, t.Bottom }).Distinct().OrderBy(t => t).ToList();
			var lResult = new List<WCDetail>();
			for (int i = 0; i < lBounds.Count - 1; i++)
			{
				double lTop = lBounds[i], lBottom = lBounds[i + 1], lMiddle = (lTop + lBottom) / 2;
				IWCDetail lHole = lHoles.FirstOrDefault(t => t.Top <= lMiddle && t.Bottom >= lMiddle);
				IWCDetail lPipe = lPipes.FirstOrDefault(t => t.Top <= lMiddle && t.Bottom >= lMiddle);
				if (lHole == null || lPipe == null)
					continue;
				lResult.Add(new WCDetail(lTop, lBottom, lHole.ID, lPipe.OD, null, lHole.DetailType));
			}
			return lResult;
		}
	}
}
