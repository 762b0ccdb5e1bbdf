/*
 * Works out which items leave and which enter when a window over the material collection moves
 * from an old start and count to a new one, then raises TaskWorking events for them. The
 * constructor stores an invalid range (items leaving the window) and a valid range (items entering
 * it) in m_Range. Run raises attach events for the valid range, widened by 20 on each side, for
 * items that have no ImageSource yet, and then destroy events for the invalid range. CheckContinue
 * is tested before each item, so the task can stop partway through.
 */
using System.Collections.Concurrent;
using System.Runtime.CompilerServices;


namespace PbCore
{
	public class ScanImageTaskCommand : TaskCommandBase
	{
		struct ExecuteRange
		{
			public int BeginIndex;
			public int EndIndex;
		}
		/// <summary>
		/// A bound of -1 on both ends marks a range as empty.
		/// </summary>
		struct TaskRange
		{
			public ExecuteRange InvalidRange;
			public ExecuteRange ValideRange;
		}
		TaskRange m_Range;
		public ScanImageTaskCommand(int OldIndex, int OldRange, int NewIndex, int NewRange)
		{
			m_Range = new TaskRange();
			CalculateRange(OldIndex, OldRange, NewIndex, NewRange);
		}
		private void CalculateRange(int OldIndex, int OldRange, int NewIndex, int NewRange)
		{
			// An OldRange of -1 means the old window is taken to be as long as the new one.
			if (-1 == OldRange)
				OldRange = NewRange;
			if (OldIndex < NewIndex)
			{
				m_Range.InvalidRange.BeginIndex = OldIndex;
				m_Range.ValideRange.EndIndex = NewIndex + NewRange - 1;
				// Example with old 0,10 and new 5,10: the windows overlap, so the invalid range is
				// 0..4 and the valid range is 10..14.
				if (OldIndex + OldRange < NewIndex)
				{
					m_Range.InvalidRange.EndIndex = OldIndex + OldRange - 1;
					m_Range.ValideRange.BeginIndex = NewIndex;
				}
				else
				{
					m_Range.InvalidRange.EndIndex = NewIndex - 1;
					m_Range.ValideRange.BeginIndex = OldIndex + OldRange;
				}
			}
			else if (OldIndex == NewIndex)
			{
				// When the start is unchanged, a longer window only adds items at its tail and a
				// shorter one only drops items there.
				if (OldRange < NewRange)
				{
					m_Range.InvalidRange.BeginIndex = -1;
					m_Range.InvalidRange.EndIndex = -1;
					m_Range.ValideRange.BeginIndex = OldIndex + OldRange;
					m_Range.ValideRange.EndIndex = NewIndex + NewRange - 1;
				}
				else
				{
					m_Range.InvalidRange.BeginIndex = NewIndex + NewRange;
					m_Range.InvalidRange.EndIndex = OldIndex + OldRange - 1;
					m_Range.ValideRange.BeginIndex = -1;


					m_Range.ValideRange.EndIndex = -1;
				}
			}
			else
			{
				// When the window moves backwards, the rules for the forward case apply with the
				// old and new windows swapped.
				m_Range.ValideRange.BeginIndex = NewIndex;
				m_Range.InvalidRange.EndIndex = OldIndex + OldRange - 1;
				if (NewIndex + NewRange < OldIndex)
				{
					m_Range.ValideRange.EndIndex = NewIndex + NewRange - 1;
					m_Range.InvalidRange.BeginIndex = OldIndex;
				}
				else
				{
					m_Range.ValideRange.EndIndex = OldIndex - 1;
					m_Range.InvalidRange.BeginIndex = NewIndex + NewRange;
				}
			}
		}
		/// <summary>
		/// Backing delegate for TaskWorking; the synchronized accessors guard changes to it.
		/// </summary>
		TaskWorkingEventHandler TaskWorkingEvent;
		/// <summary>
		/// TaskWorkingEvent
		/// </summary>
		public override event TaskWorkingEventHandler TaskWorking
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { TaskWorkingEvent += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { TaskWorkingEvent -= value; }
		}

		protected override void Run()
		{
			MaterialAdvanceCollection materials = PbMaterialMgr.GetMaterialCollection();
			for (int i = m_Range.ValideRange.BeginIndex - 20; i <= m_Range.ValideRange.EndIndex + 20; ++i)
			{
				// Negative indices are clamped to 0 so that the margin never reads before the
				// first item.
				if (0 > i)
					i = 0;
				if (i > materials.Count - 1)
					break;
				if( false == this.CheckContinue() )
					return;
				// Only materials that have no ImageSource yet are attached.
				if (materials[i].ImageSource == null)
					OnScanTaskWorking(new ScanImageTaskWorkingEventArgs(ActionType.At_Attach, materials[i]));
			}
			// A range of -1..-1 adds no indices, since -1 is skipped and 0 already exceeds the
			// end.
			for (int i = m_Range.InvalidRange.BeginIndex; i <= m_Range.InvalidRange.EndIndex; ++i)
			{
				if (0 > i)
					continue;
				if (i > materials.Count - 1)
					break;
				if (false == this.CheckContinue())
					return;
				OnScanTaskWorking(new ScanImageTaskWorkingEventArgs(ActionType.At_Destory, materials[i]));
			}

		}
		/// <param name="e"></param>
		protected virtual void OnScanTaskWorking(ScanImageTaskWorkingEventArgs e)
		{
			// Copies nothing: when no handler is attached, the event is dropped.
			if (TaskWorkingEvent != null)
				TaskWorkingEvent(this, e);
		}
	}
}
