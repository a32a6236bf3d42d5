using System.Runtime.InteropServices;

namespace Interop.tsUtil
{
	internal sealed partial class _tsIArchiveEvents_EventProvider
	{
		/// <summary>
		/// Unadvises every sink still advised and releases the connection point; Dispose calls it.
		/// </summary>
		public void Finalize()
		{
			lock (this)
			{
				if (m_ConnectionPoint == null)
				{
					return;
				}
				foreach (_tsIArchiveEvents_SinkHelper helper in m_aEventSinkHelpers)
				{
					m_ConnectionPoint.Unadvise(helper.m_dwCookie);
				}
				Marshal.ReleaseComObject(m_ConnectionPoint);
				m_ConnectionPoint = null;
				m_aEventSinkHelpers = null;
			}
		}
	}
}
