/*
 * Lets a data section class declare which pipes it applies to, with one attribute per pipe type
 * system id. IsApplicable checks a class, including inherited attributes, and returns false when
 * none match.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using EFCore;


namespace SimulatorModel
{
  [AttributeUsage(AttributeTargets.Class, AllowMultiple=true)]
	public class ApplicabilityAttribute : Attribute
	{
		public ApplicabilityAttribute(long aDrillingTool)
		{
			DrillingTool = aDrillingTool;
		}

		public long DrillingTool { get; private set; }

		public static bool IsApplicable(Type aDTType, Pipe aDrillingTool)
		{
			foreach (ApplicabilityAttribute a in aDTType.GetCustomAttributes(typeof(ApplicabilityAttribute), true))
				if (a.DrillingTool == aDrillingTool.PipeType._SystemId) return true;
			return false;
		}
	}
}
