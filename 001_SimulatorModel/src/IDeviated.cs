/*
 * Maps an aMD value to TVD and to horizontal displacement.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace SimulatorModel
{
    public interface IDeviated
    {
        Double GetTVD(Double aMD);
        Double GetHorizontalDisplacement(Double aMD);
    }
}
