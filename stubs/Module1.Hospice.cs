// Stand-in for the CAD host's native core: critical sections, the discarded-objects hospice and
// the registry of the site-insert service's bridge. A critical section is a real lock, one for
// each section address. The hospice's critical section is its first field, so the section's
// address is the hospice's own. An object handed to the hospice waits there with its teardown
// until the host empties the hospice.
using System;
using System.Collections.Generic;
using System.Threading;
using Autodesk.Revit.Proxy.DB;

internal partial class Module1
{
	private static readonly Dictionary<IntPtr, object> s_sections = new Dictionary<IntPtr, object>();

	private static readonly List<Action> s_discarded = new List<Action>();

	private static readonly List<Func<IntPtr, SiteInsertServiceDataProxy>> s_siteInsertServerBridges = new List<Func<IntPtr, SiteInsertServiceDataProxy>>();

	private static unsafe DiscardedObjectsHospice* s_hospice;

	private static volatile bool s_mayFreeWithoutHospice;

	internal static unsafe void EnterCriticalSection(_RTL_CRITICAL_SECTION* section)
	{
		Monitor.Enter(SectionLock(section));
	}

	internal static unsafe void LeaveCriticalSection(_RTL_CRITICAL_SECTION* section)
	{
		Monitor.Exit(SectionLock(section));
	}

	/// <summary>
	/// The host's hospice, or null while it has none.
	/// </summary>
	internal static unsafe DiscardedObjectsHospice* iey()
	{
		lock (s_heapLock)
		{
			return s_hospice;
		}
	}

	/// <summary>
	/// The hospice to hand objects to, from the pointer that iey gave.
	/// </summary>
	internal static unsafe DiscardedObjectsHospice* hzu(DiscardedObjectsHospice* hospice)
	{
		if (!HostIsLive(hospice))
		{
			throw new InvalidOperationException("The hospice is gone.");
		}
		return hospice;
	}

	/// <summary>
	/// Whether a finalizer may free an object itself while the host has no hospice.
	/// </summary>
	internal static bool iex()
	{
		return s_mayFreeWithoutHospice;
	}

	/// <summary>
	/// Puts a discarded object's teardown into the hospice; the caller holds the hospice's critical
	/// section.
	/// </summary>
	internal static unsafe void DiscardObject(DiscardedObjectsHospice* hospice, Action teardown)
	{
		hzu(hospice);
		s_discarded.Add(teardown);
	}

	/// <summary>
	/// The host side: gives the host a hospice, or takes it away (install false).
	/// </summary>
	internal static unsafe void HostSetHospice(bool install)
	{
		lock (s_heapLock)
		{
			if (install && s_hospice == null)
			{
				s_hospice = HostNew<DiscardedObjectsHospice>();
			}
			else if (!install && s_hospice != null)
			{
				hzx(s_hospice);
				s_hospice = null;
			}
		}
	}

	/// <summary>
	/// The host side: whether a finalizer may free an object itself while there is no hospice.
	/// </summary>
	internal static void HostSetMayFreeWithoutHospice(bool mayFree)
	{
		s_mayFreeWithoutHospice = mayFree;
	}

	/// <summary>
	/// The host side: runs the teardown of every object in the hospice and leaves it empty.
	/// </summary>
	internal static unsafe int HostEmptyHospice()
	{
		DiscardedObjectsHospice* hospice = iey();
		if (hospice == null)
		{
			return 0;
		}
		Action[] teardowns;
		EnterCriticalSection((_RTL_CRITICAL_SECTION*)hospice);
		try
		{
			teardowns = s_discarded.ToArray();
			s_discarded.Clear();
		}
		finally
		{
			LeaveCriticalSection((_RTL_CRITICAL_SECTION*)hospice);
		}
		foreach (Action teardown in teardowns)
		{
			teardown();
		}
		return teardowns.Length;
	}

	/// <summary>
	/// Registers the bridge through which the site-insert service hands its native data over.
	/// </summary>
	internal static void RegisterSiteInsertServerBridge(Func<IntPtr, SiteInsertServiceDataProxy> bridge)
	{
		lock (s_siteInsertServerBridges)
		{
			s_siteInsertServerBridges.Add(bridge);
		}
	}

	/// <summary>
	/// The host side: the bridges registered so far.
	/// </summary>
	internal static Func<IntPtr, SiteInsertServiceDataProxy>[] HostSiteInsertServerBridges()
	{
		lock (s_siteInsertServerBridges)
		{
			return s_siteInsertServerBridges.ToArray();
		}
	}

	private static unsafe object SectionLock(_RTL_CRITICAL_SECTION* section)
	{
		lock (s_sections)
		{
			if (!s_sections.TryGetValue((IntPtr)section, out object sectionLock))
			{
				sectionLock = new object();
				s_sections.Add((IntPtr)section, sectionLock);
			}
			return sectionLock;
		}
	}
}
