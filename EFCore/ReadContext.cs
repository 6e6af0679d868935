using System;
using System.Collections.Generic;

namespace EFCore
{
	/// <summary>
	/// The state of one copy made by <see cref="CustomEFObject.ReadFrom"/>: which source entity was
	/// copied into which new one, so that references between entities of the copied tree point at
	/// the copies, while references to entities outside it (catalogues) stay as they are.
	/// </summary>
	public class ReadContext : IDisposable
	{
		readonly Dictionary<CustomEFObject, CustomEFObject> matches = new Dictionary<CustomEFObject, CustomEFObject>();
		readonly List<Action> pending = new List<Action>();
		int depth;

		/// <param name="aSource">The root of the copied tree.</param>
		/// <param name="aContext">The context the copies belong to.</param>
		public ReadContext(CustomEFObject aSource, CoreContext aContext)
		{
			Source = aSource;
			Context = aContext;
		}

		/// <summary>The root of the copied tree.</summary>
		public CustomEFObject Source { get; }

		/// <summary>The context the copies belong to.</summary>
		public CoreContext Context { get; }

		/// <summary>Records that <paramref name="aCopy"/> is the copy of <paramref name="aSource"/>.</summary>
		public void Match(CustomEFObject aSource, CustomEFObject aCopy)
		{
			if (aSource != null)
				matches[aSource] = aCopy;
		}

		/// <summary>The copy of <paramref name="aSource"/>, or null when it was not copied.</summary>
		public T GetMatch<T>(T aSource) where T : CustomEFObject
		{
			CustomEFObject lCopy;
			return aSource != null && matches.TryGetValue(aSource, out lCopy) ? lCopy as T : null;
		}

		/// <summary>
		/// Runs <paramref name="aAction"/> when the outermost copy ends, when every entity of the
		/// tree has its copy (a reference may point at an entity copied later).
		/// </summary>
		public void AfterRead(Action aAction)
		{
			if (depth > 0)
				pending.Add(aAction);
			else
				aAction();
		}

		internal void Enter()
		{
			depth++;
		}

		internal void Leave()
		{
			if (--depth > 0)
				return;
			var lActions = pending.ToArray();
			pending.Clear();
			foreach (var lAction in lActions)
				lAction();
		}

		public void Dispose()
		{
			matches.Clear();
			pending.Clear();
		}
	}

	/// <summary>The matches of an import: each imported entity and the stored entity it is taken as.</summary>
	public class ImportContext : ReadContext
	{
		public ImportContext(CustomEFObject aSource, CoreContext aContext) : base(aSource, aContext)
		{
		}

		/// <summary>The stored entity <paramref name="aSource"/> was matched to, or null.</summary>
		public CustomEFObject GetMatched(CustomEFObject aSource)
		{
			return GetMatch(aSource);
		}
	}
}
