/*
 * Mutable value type holding two integers, First and Second.
 */
using Arendi.DotNETLibrary;

namespace App.Embedded
{
	internal struct Pair
	{
		public int First;

		public int Second;
	}
}
