using System;
using System.Collections;

namespace EFCore
{
	/// <summary>A child list of an entity (<see cref="EFList{T, U}"/>, <see cref="EFSingleChild{T, U}"/>), without its generic types.</summary>
	public interface IEFList
	{
		/// <summary>Copies the children of <paramref name="aSource"/> into this list.</summary>
		void ReadFromList(IEnumerable aSource, ReadContext aLinksSource, Func<CustomEFObject, string, bool> aSkip);

		/// <summary>Moves <paramref name="aItem"/> to the place its position asks for; <paramref name="aNotify"/> reports the change to the owner.</summary>
		void UpdatePosition(CustomEFObject aItem, bool aNotify);

		/// <summary>Loads the children from the owner's context once, when the owner is stored there.</summary>
		void LoadData();
	}

	/// <summary>A reference of an entity to another entity (<see cref="EFLink{T, U}"/>), without its generic types.</summary>
	public interface IEFLink
	{
		/// <summary>Takes the reference of <paramref name="aSource"/>, mapped to its copy through <paramref name="aLinksSource"/>.</summary>
		void ReadFromLink(IEFLink aSource, ReadContext aLinksSource);
	}

	/// <summary>The owner side of a child entity (<see cref="EFOwnership{T, U}"/>), without its generic types.</summary>
	public interface IEFOwnership
	{
		/// <summary>The owner, or null.</summary>
		CustomEFObject OwnerEntity { get; }

		/// <summary>The owner's list that holds the child, or null when there is no owner.</summary>
		IEnumerable OwnerList { get; }
	}
}
