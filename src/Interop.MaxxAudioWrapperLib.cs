/*
 * Connects .NET handlers to a COM object's setting-changed events through its connection point.
 * Each handler gets its own advised sink helper; removing the last handler releases the connection
 * point, and the next add finds it again. Both paths lock the instance.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
namespace MaxxAudioWrapperLib
{
	internal sealed partial class IWavesEvents_EventProvider : IWavesEvents_Event, IDisposable
	{
		private IConnectionPointContainer m_ConnectionPointContainer;
		private ArrayList m_aEventSinkHelpers;
		private IConnectionPoint m_ConnectionPoint;
		private void Init()
		{
			Guid eventsGuid = typeof(IWavesEvents).GUID;
			m_ConnectionPointContainer.FindConnectionPoint(ref eventsGuid, out m_ConnectionPoint);
			m_aEventSinkHelpers = new ArrayList();
		}
		public void add_OnWavesSettingChanged(IWavesEvents_OnWavesSettingChangedEventHandler handler)
		{
			lock (this)
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				IWavesEvents_SinkHelper sinkHelper = new IWavesEvents_SinkHelper();
				// The cookie returned here is the only key Unadvise accepts, so it is kept on the
				// helper.
				m_ConnectionPoint.Advise(sinkHelper, out sinkHelper.m_dwCookie);
				sinkHelper.m_OnWavesSettingChangedDelegate = handler;
				m_aEventSinkHelpers.Add(sinkHelper);
			}
		}
		public void remove_OnWavesSettingChanged(IWavesEvents_OnWavesSettingChangedEventHandler handler)
		{
			lock (this)
			{
				if (m_aEventSinkHelpers == null)
				{
					return;
				}
				// Count is taken before removal, so a value of 1 means the removed handler was the
				// last.
				int count = m_aEventSinkHelpers.Count;
				for (int index = 0; index < count; index++)
				{
					IWavesEvents_SinkHelper sinkHelper = (IWavesEvents_SinkHelper)m_aEventSinkHelpers[index];
					// Only the first helper whose delegate equals the handler is removed; an
					// unmatched handler changes nothing.
					if (sinkHelper.m_OnWavesSettingChangedDelegate == null || !sinkHelper.m_OnWavesSettingChangedDelegate.Equals(handler))
					{
						continue;
					}
					m_aEventSinkHelpers.RemoveAt(index);
					m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
					if (count <= 1)
					{
						Marshal.ReleaseComObject(m_ConnectionPoint);
						// Clearing both fields makes the next add run Init again.
						m_ConnectionPoint = null;
						m_aEventSinkHelpers = null;
					}
					break;
				}
			}
		}
		public IWavesEvents_EventProvider(object container)
		{
			m_ConnectionPointContainer = (IConnectionPointContainer)container;
		}
		public void Dispose()
		{
			Finalize();
			GC.SuppressFinalize(this);
		}
	}
}
