/*
 * Adds a read-only _Top to IDeviated's two depth conversions.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace SimulatorModel
{
    public interface IDeviationSurveyOwner : IDeviated
    {
        Double _Top { get; }
    }
}
