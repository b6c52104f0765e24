/*
 * Describes one element of a block by fixed order, processing order, type id, traffic flag and
 * selection type, all fixed at construction. Only the attached SpotElem can be swapped later
 * through UpdateElem. Sorting compares Order alone, and Clone copies every field while sharing the
 * same SpotElem.
 */
using System;

namespace BrariDor.Objects
{
	public class MeltevanElem : IComparable, ICloneable {
		
		#region Member variables

		int order;
		int processOrder;
		int elemTypeId;
		bool isTraffic;
		SelectType selectType;
		SpotElem elem;

		#endregion

		#region Class properties

		public int Order
		{
			get { return order; }
		}
		
		public int ProcessOrder
		{
			get { return processOrder; }
		}

		public int ElemTypeId
		{
			get { return elemTypeId; }
		}

		public bool IsTraffic
		{
			get { return isTraffic; }
		}

		public SelectType SelectElemType
		{
			get { return selectType; }
		}

		/// <summary>
		/// Базовый элемент основного блока
		/// </summary>
		public SpotElem Elem
		{
			get { return elem; }
		}

		#endregion

		#region Constructors
		
		public MeltevanElem(int order, int procOrder, int typeId, bool isTraffic, SelectType selType, SpotElem elem = null)
		{
			this.order = order;
			this.processOrder = procOrder;
			this.elemTypeId = typeId;
			this.isTraffic = isTraffic;
			this.selectType = selType;
			this.elem = elem;
		}

		#endregion

		#region Impllementations of interfaces

		/// <summary>
		/// Implementation of <see cref="IComparable.CompareTo"/>
		/// </summary>
		public int CompareTo(object obj)
		{
			// Only Order counts, so elements with equal Order but different ProcessOrder compare
			// as equal, e.g. Order 3 against Order 5 gives a negative result. A non-MeltevanElem
			// argument throws InvalidCastException.
			MeltevanElem spot = (MeltevanElem)obj;
			return order.CompareTo(spot.Order); // сравнение по полю
		}

		/// <summary>
		/// Implementation of <see cref="ICloneable.Clone"/>
		/// </summary>
		public object Clone()
		{
			// Shallow copy: both objects refer to the same SpotElem until UpdateElem is called on
			// one of them.
			return new MeltevanElem(this.order, this.processOrder, this.elemTypeId, this.isTraffic, this.selectType, this.elem);
		}

		#endregion

		/// <summary>
		/// Обновить базовый элемент на новый
		/// </summary>
		public void UpdateElem(SpotElem newElem)
		{
			this.elem = newElem;
		}
	}
}
