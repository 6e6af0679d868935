/*
 * Holds the duration of an operation for a given number of stages, with a generic base that ties
 * each duration record to its owner. CompareTo orders the records by stage count. Subclasses give
 * the owner type and list by overriding GetDurations.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq.Expressions;
using SimulatorModel.Properties;
using EFCore;

namespace SimulatorModel
{
	public class BaseOperationDuration: CustomEFObject, IComparable<BaseOperationDuration>
	{
		[Browsable(false)]
		public int _StagesCount { get; set; }
		[DisplayNameRes(typeof(Resources), "NumberOfPhases")]
		public int StagesCount
		{
			get
			{
				return _StagesCount;
			}
		}

		[Browsable(false)]
		public long _Duration { get; set; }
		[NotMapped]
		[DisplayNameRes(typeof(Resources), "Duration")]
		public virtual TimeSpan Duration
		{
			get
			{
				return TimeSpan.FromTicks(_Duration);
			}
		}

        [DisplayNameRes(typeof(Resources), "Name")]
        public string Name
        {
            get
            {
                // Stage count 0 marks the shortest, per-step duration row.
                if (_StagesCount != 0) return string.Format(Resources.Stages_F1, _StagesCount.ToString());
                else return "Minimal";
            }
        }

		public int CompareTo(BaseOperationDuration other)
		{
			// Count 0 ranks as 10 and the order is reversed, so the rows sort as Minimal, 5, 4, 3,
			// 2, 1.
			int lSelf = _StagesCount == 0 ? 10 : _StagesCount;
			int lOther = other._StagesCount == 0 ? 10 : other._StagesCount;
			return lOther.CompareTo(lSelf);
		}
	}

	public class CustomOperationBaseDuration<T, U> : BaseOperationDuration
		where T : CustomEFObject
		where U : CustomOperationBaseDuration<T, U>, new()
	{
		protected static Expression<Func<U, T>> ownerProperty;

		public CustomOperationBaseDuration()
		{
			// The static constructor has built ownerProperty by the time this constructor runs.
			_Owner = new EFOwnership<T, U>(this as U, ownerProperty, t => GetDurations(t));
		}

		protected virtual IList<U> GetDurations(CustomEFObject aOwner)
		{
			// By default no owner list exists; subclasses return the collection their owner keeps.
			return null;
		}

		[NotMapped]
		[Browsable(false)]
		public EFOwnership<T, U> _Owner { get; protected set; }

		[Browsable(false)]
		public long? OwnerId { get { return _Owner.OwnerId; } set { _Owner.OwnerId = value; } }

		[Browsable(false)]
		public T Owner { get { return _Owner.Owner; } set { _Owner.Owner = value; } }

		static CustomOperationBaseDuration()
		{
			// Builds the expression t => t.Owner for the concrete type U, which EFOwnership uses
			// to map the owner link.
			var lP = Expression.Parameter(typeof(U), "t");
			ownerProperty = Expression.Lambda<Func<U, T>>(
				Expression.Property(lP, typeof(CustomOperationBaseDuration<T, U>).GetMethod("get_Owner")), lP);
		}
	}
}
