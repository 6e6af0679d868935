/*
 * Marks a class with one or more pipe type ids. IsApplicable returns true when any such attribute
 * on the type, including inherited ones, matches the pipe's PipeType._SystemId.
 */
using System;
using System.Linq;

namespace SimulatorModel
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class ApplicabilityAttribute : Attribute
    {
        public ApplicabilityAttribute(long aDrillingTool)
        {
            DrillingTool = aDrillingTool; 
        }
        
        public long DrillingTool { get; private set; }

        public static bool IsApplicable(Type aDTType, Pipe aDrillingTool)
        {
            return aDTType.GetCustomAttributes(typeof(ApplicabilityAttribute), true).Cast<ApplicabilityAttribute>().Any(t =>
                   t.DrillingTool == aDrillingTool.PipeType._SystemId);
        }
    }
}
