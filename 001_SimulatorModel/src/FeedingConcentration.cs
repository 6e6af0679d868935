/*
 * Holds a concentration value tied to a top measured depth, owned by a simulation process through
 * its FCDistribution collection. Items order by _TopMD, so sorting a list puts them in depth
 * order. CompareTo needs a non-null argument.
 */
using System;
using CalcLibrary;
using EFCore;
using System.Linq.Expressions;

namespace SimulatorModel
{
    public class FeedingConcentration : CustomEFObject, IComparable<FeedingConcentration>
    {
        public FeedingConcentration()
        {
            // The ownership helper ties the Owner property to the owner's FCDistribution
            // collection. OwnerId and Owner both read and write through it.
            _Owner = new EFOwnership<SimulationProcess, FeedingConcentration>(this, ownerProperty, t => t.FCDistribution);
        }


        public EFOwnership<SimulationProcess, FeedingConcentration> _Owner { get; private set; }

        public long? OwnerId { get { return _Owner.OwnerId; } set { _Owner.OwnerId = value; } }
        public SimulationProcess Owner { get { return _Owner.Owner; } set { _Owner.Owner = value; } }


        public double _Concentration { get; set; }
        public double _TopMD { get; set; }

        public int CompareTo(FeedingConcentration other)
        {
            return _TopMD.CompareTo(other._TopMD);
        }

        private static Expression<Func<FeedingConcentration, SimulationProcess>> ownerProperty = t => t.Owner;
    }
}
