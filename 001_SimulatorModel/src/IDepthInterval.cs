/*
 * Read-only _Top and _Bottom of a depth interval as Double values.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace SimulatorModel
{
    public interface IDepthInterval
    {
        Double _Top { get; }
        Double _Bottom { get; }
    }
}
