// Stand-in for the spell checker component's SpellCheckerEventManager (Infragistics.Win.UltraWinSpellChecker), which
// UltraSpellChecker.FireEvent uses but the partial source does not hold. It counts the events in progress; every
// event may fire (nothing in this program switches events off).
using System;

namespace Infragistics.Win.UltraWinSpellChecker
{
	public class SpellCheckerEventManager
	{
		private UltraSpellChecker spellChecker;
		private int[] inProgress = new int[(int)SpellCheckerEventIds.LastEventId];

		public SpellCheckerEventManager(UltraSpellChecker spellChecker)
		{
			this.spellChecker = spellChecker;
		}

		public bool CanFireEvent(SpellCheckerEventIds id)
		{
			return true;
		}

		internal void IncrementInProgress(SpellCheckerEventIds id)
		{
			this.inProgress[(int)id]++;
		}

		internal void DecrementInProgress(SpellCheckerEventIds id)
		{
			this.inProgress[(int)id]--;
		}
	}
}
