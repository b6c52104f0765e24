/*
 * Candidate variant holding a numeric sum and a list of index pairs; variants sort by the sum
 * alone, and Clone gives the copy its own pair list.
 */
using System;
using System.Collections.Generic;

namespace BrariDor.Objects
{
	public class MeltevanVariant:IComparable,ICloneable
	{
		public double ElemsSumm = 0;
		public List<KeyValuePair<int,int>> ElemsIndexes = new List<KeyValuePair<int, int>>();

		public MeltevanVariant() { }

		/// <summary>
		/// Implementation of <see cref="IComparable.CompareTo"/>
		/// </summary>
		public int CompareTo(object obj)
		{
			MeltevanVariant other = (MeltevanVariant)obj;
			// Orders ascending by sum, e.g. 2.5 before 4.0; the index pairs are ignored.
			return ElemsSumm.CompareTo(other.ElemsSumm); // сравнение по полю
		}

		/// <summary>
		/// Implementation of <see cref="ICloneable.Clone"/>
		/// </summary>
		public object Clone()
		{
			MeltevanVariant clone = new MeltevanVariant();
			clone.ElemsSumm = this.ElemsSumm;
			// KeyValuePair is a struct, so the copied list is independent of the original's list.
			clone.ElemsIndexes = new List<KeyValuePair<int, int>>(this.ElemsIndexes);
			return clone;
		}
	}
}
