/*
 * Passes a block-time and type warning with its rule conflicts to another thread and waits for the
 * answer. One thread blocks in WaitForResults until another calls SetResult with the choice.
 */
using System.Collections.Generic;
using System.Threading;

namespace BrariDor.Objects
{
	public class UIWarningData
	{
		public UIWarningData()
		{
			// Starts unsignaled, so WaitForResults blocks until SetResult; each signal releases
			// one waiter and resets.
			_waitEvent = new AutoResetEvent(false);
			BlockTime = "";
			MeltevanType = "";
			Conflicts = new List<global::MidaZa.Objects.RuleConflictData>();
			WarningResult = UIWarningResults.Unknown;
		}

		private AutoResetEvent _waitEvent;
		public string BlockTime { get; set; }
		public string MeltevanType { get; set; }
		public List<global::MidaZa.Objects.RuleConflictData> Conflicts { get; set; }

		public SpotElem UserSelectedSpot { get; private set; }
		public UIWarningResults WarningResult { get; private set; }

		public void WaitForResults()
		{
			_waitEvent.WaitOne();
		}

		public void SetResult(UIWarningResults result, SpotElem user_selected_spot = null)
		{
			// Results are stored before the signal, so the released thread reads the chosen
			// values.
			UserSelectedSpot = user_selected_spot;
			WarningResult = result;
			_waitEvent.Set();
		}
	}
}
