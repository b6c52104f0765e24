/*
 * Declares option enums, a combinable traffic-check flag set, and a delegate that receives a
 * UserAttribute.
 */
using System;

namespace BrariDor.Objects {
	[Serializable]
	public enum SelectType {
		Random,
		Upper,
		Determined
	}
	public enum StretchMode {
		AllElements,
		MaxRealtimeElement
	}
	/// <summary>
	/// Values are distinct bits, so they can be OR-ed together; NonTraffic is zero, meaning no flag
	/// is set.
	/// </summary>
	[Flags]
	public enum TrafficCheck {
		NonTraffic = 0,
		TrafficInBlock = 1,
		TrafficInGroup = 2,
		ProcessAsTraffic = 4
	}
	public enum UIWarningResults {
		Unknown,
		AddSelectedElement, //Выбрать выделенный элемент
		SkipElement, //Пропустить элемент
		SkipBlock //Пропустить блок
	}
	public delegate void UpdateScheduleOrder(UserAttribute attrib);
}
