/*
 * Keeps a formatted presentation-time string in step with an IPresentationTimeTargetList. The
 * constructor subscribes to the list's property changes and to add/remove events on the collection
 * fetched with IsGetOriginList set, then runs SharedPtIntoChlid once. SharedPtIntoChlid may
 * rebuild child lists, then publishes a comma-separated string through
 * ChangedPresentationTimeProperty. IsGetOriginList is set before each GetPresentationTimeList
 * call, so the order of those calls matters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using Qualeno.DataSource.ProjectData;
using System.ComponentModel;


namespace PbCore
{
	public class PresentationTimeListFormate
	{
		private const string COMMA = ", ";
		private IPresentationTimeTargetList m_ptList;

		public PresentationTimeListFormate(IPresentationTimeTargetList List)
		{
			m_ptList = List;
			m_ptList.PropertyChanged += new PropertyChangedEventHandler(m_ptList_PropertyChanged);
			AttachListHandler();
			SharedPtIntoChlid();
		}

		private void AttachListHandler()
		{
			// Set to true before fetching, so the handler attaches to the collection returned in
			// that mode; the flag stays true afterwards.
			m_ptList.IsGetOriginList = true;
			ObservableCollection<IRange> originalList = m_ptList.GetPresentationTimeList();
			if (originalList != null)
			{
				originalList.CollectionChanged += new NotifyCollectionChangedEventHandler(originList_CollectionChanged);
			}
		}

		void originList_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			switch (e.Action)
			{
				case NotifyCollectionChangedAction.Add:
					SharedPtIntoChlid();
					break;
				case NotifyCollectionChangedAction.Remove:
					SharedPtIntoChlid();
					break;
				// Replace, Move and Reset leave the published string unchanged.
				case NotifyCollectionChangedAction.Replace:
					break;
				case NotifyCollectionChangedAction.Move:
					break;
				case NotifyCollectionChangedAction.Reset:
					break;
				default:
					break;
			}
		}

		void m_ptList_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == m_ptList.ListChangedFlagProperty)
				SharedPtIntoChlid();
		}

		public void SharedPtIntoChlid()
		{
			// While IsPauseListen is set, no list is rebuilt and no string is published.
			if (m_ptList.IsPauseListen)
			{
				return;
			}

			if (m_ptList.ListChangedFlag)
			{
				ObservableCollection<IRange> originList = this.m_ptList.GetPresentationTimeList();
				ObservableCollection<IRange> childList = null;
				foreach (var itr in this.m_ptList)
				{
					// Each child's list is cleared, then CheckInChild refills it from originList.
					childList = itr.GetPresentationTimeList();
					childList.Clear();
					m_ptList.CheckInChild(childList, originList, itr);
				}
				// Set to false so the next fetch returns a different collection, which is cleared
				// and refilled the same way and then formatted; the flag is set back to true after
				// publishing.
				m_ptList.IsGetOriginList = false;
				childList = m_ptList.GetPresentationTimeList();
				childList.Clear();
				m_ptList.CheckInChild(childList, originList, m_ptList);
				{
					string ptStr = String.Empty;
					this.TryFormateTo(childList, out ptStr);
					this.m_ptList.ChangedPresentationTimeProperty(ptStr);
					this.m_ptList.IsGetOriginList = true;
				}
			}
			else
			{
				this.m_ptList.IsGetOriginList = true;
				ObservableCollection<IRange> target = null;
				target = this.m_ptList.GetPresentationTimeList();
				{
					string ptStr = String.Empty;
					this.TryFormateTo(target, out ptStr);
					this.m_ptList.ChangedPresentationTimeProperty(ptStr);
				}
			}
		}

		/// <summary>
		/// Formate PresentationTime separated by commas
		/// </summary>
		private bool TryFormateTo(ObservableCollection<IRange> list, out string resault)
		{
			// A null or empty list yields a resource string and false; callers here ignore the
			// return value.
			if (list == null || list.Count == 0)
			{
                resault = PbResource.StringLoader.GlobalStringLoader.GetString("TRAY_LIST_05_1");
				return false;
			}

			StringBuilder sBuilder = new StringBuilder();
			string tmpStr = null;
			lock (list)
			{
				foreach (var itr in list)
				{
					tmpStr = TimeStringConverter.MsecToMMSS(itr.TimeBegin);
					sBuilder.Append(tmpStr + COMMA);
				}
			}
			resault = sBuilder.ToString();
			// Removes the trailing separator: two ranges build "x, y, ", which becomes "x, y".
			resault = resault.Substring(0, resault.Length - COMMA.Length);
			return true;
		}
		
	}
}
