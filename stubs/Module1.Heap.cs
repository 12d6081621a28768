// Stand-in for the CAD host's native core: its heap, the teardown of its native objects and its
// weak links. Every block the host hands out is recorded with its size; a teardown marks a block
// destroyed and a free marks it freed. Freed memory is never given back, so no later block takes
// its address: a weak link to it keeps reading null, and a second free or a use after free throws.
// Finalizers call in on their own thread, so the state is guarded by a lock.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

internal partial class Module1
{
	private static readonly object s_heapLock = new object();

	private static readonly Dictionary<IntPtr, ulong> s_blockSizes = new Dictionary<IntPtr, ulong>();

	private static readonly HashSet<IntPtr> s_destroyedBlocks = new HashSet<IntPtr>();

	private static readonly HashSet<IntPtr> s_freedBlocks = new HashSet<IntPtr>();

	private static readonly Dictionary<IntPtr, List<string>> s_blockEvents = new Dictionary<IntPtr, List<string>>();

	/// <summary>
	/// The host side: a new zeroed native object of type T, as the host makes them.
	/// </summary>
	internal static unsafe T* HostNew<T>() where T : unmanaged
	{
		return (T*)igi(1uL, (ulong)sizeof(T));
	}

	/// <summary>
	/// The host side: whether p is a block that is neither destroyed nor freed.
	/// </summary>
	internal static unsafe bool HostIsLive(void* p)
	{
		lock (s_heapLock)
		{
			return s_blockSizes.ContainsKey((IntPtr)p) && !s_destroyedBlocks.Contains((IntPtr)p);
		}
	}

	/// <summary>
	/// The host side: the teardowns and frees that reached the block at p, in order.
	/// </summary>
	internal static unsafe string[] HostEvents(void* p)
	{
		lock (s_heapLock)
		{
			return s_blockEvents.TryGetValue((IntPtr)p, out List<string> events) ? events.ToArray() : Array.Empty<string>();
		}
	}

	internal static unsafe void* igi(ulong count, ulong size)
	{
		void* p = NativeMemory.AllocZeroed((nuint)Math.Max(count * size, 1uL));
		lock (s_heapLock)
		{
			s_blockSizes.Add((IntPtr)p, count * size);
		}
		return p;
	}

	internal static unsafe void igh(void* p)
	{
		FreeBlock(p, "igh");
	}

	internal static unsafe void hzx(void* p)
	{
		FreeBlock(p, "hzx");
	}

	/// <summary>
	/// The sized delete: size must be the block's own size.
	/// </summary>
	internal static unsafe void delete(void* p, ulong size)
	{
		lock (s_heapLock)
		{
			if (BlockSize(p) != size)
			{
				throw new InvalidOperationException("0x" + ((IntPtr)p).ToString("x") + " holds " + BlockSize(p) + " bytes, not " + size + ".");
			}
		}
		FreeBlock(p, "delete " + size);
	}

	/// <summary>
	/// The host's check of a block before it is freed: it must be a live block of this heap.
	/// </summary>
	internal static void hng(long block)
	{
		lock (s_heapLock)
		{
			if (!s_blockSizes.ContainsKey((IntPtr)block))
			{
				throw new InvalidOperationException("Block 0x" + block.ToString("x") + " is not a live block of the host's heap.");
			}
		}
	}

	/// <summary>
	/// The end of the block that starts at p: p plus the block's size; null stays null.
	/// </summary>
	internal static unsafe void* iba(void* p)
	{
		if (p == null)
		{
			return null;
		}
		lock (s_heapLock)
		{
			return (byte*)p + BlockSize(p);
		}
	}

	internal static unsafe void memmove(void* to, void* from, ulong count)
	{
		Buffer.MemoryCopy(from, to, count, count);
	}

	/// <summary>
	/// The checked copy: it refuses to copy more than the destination holds.
	/// </summary>
	internal static unsafe void hur(void* to, ulong toSize, void* from, ulong count)
	{
		if (count > toSize)
		{
			throw new ArgumentOutOfRangeException(nameof(count), "A copy of " + count + " bytes does not fit in " + toSize + " bytes.");
		}
		Buffer.MemoryCopy(from, to, toSize, count);
	}

	internal static unsafe void DestroySiteSubRegion(SiteSubRegion* p)
	{
		DestroyBlock(p, "DestroySiteSubRegion");
	}

	internal static unsafe void iae(SiteInsertServiceData* p)
	{
		DestroyBlock(p, "iae");
	}

	internal static unsafe void ibt(ToposurfaceData* p)
	{
		DestroyBlock(p, "ibt");
	}

	internal static unsafe void iaj(ToposurfaceData* p)
	{
		FreeBlock(p, "iaj");
	}

	internal static unsafe void DestroyPropertyTable(PropertyTable* p)
	{
		DestroyBlock(p, "DestroyPropertyTable");
	}

	internal static unsafe void FreePropertyTable(PropertyTable* p)
	{
		FreeBlock(p, "FreePropertyTable");
	}

	internal static unsafe void iax(CurveLoop* p)
	{
		DestroyBlock(p, "iax");
	}

	internal static unsafe void hzd(CurveLoop* p)
	{
		FreeBlock(p, "hzd");
	}

	internal static unsafe void DestroyTopographyLinkLoadOption(TopographyLinkLoadOption* p)
	{
		DestroyBlock(p, "DestroyTopographyLinkLoadOption");
	}

	internal static unsafe void DestroyLinkLoadResult(LinkLoadResult* p)
	{
		DestroyBlock(p, "DestroyLinkLoadResult");
	}

	internal static unsafe void FreeLinkLoadResult(LinkLoadResult* p)
	{
		FreeBlock(p, "FreeLinkLoadResult");
	}

	/// <summary>
	/// The teardown of a ForgeTypeId: its one word holds a block of the host's, which is freed.
	/// </summary>
	internal static unsafe void hys(ForgeTypeId* p)
	{
		FreeHeldBlock(p, "hys");
	}

	/// <summary>
	/// The teardown of a FailureDefinitionId: its first word holds a block of the host's.
	/// </summary>
	internal static unsafe void hyu(FailureDefinitionId* p)
	{
		FreeHeldBlock(p, "hyu");
	}

	/// <summary>
	/// The teardown of a NativeArray: its first word holds the array's storage.
	/// </summary>
	internal static unsafe void gvb(NativeArray* p)
	{
		FreeHeldBlock(p, "gvb");
	}

	/// <summary>
	/// Makes p referenceable by a weak link; p must be live.
	/// </summary>
	internal static unsafe ReferenceableClass* ibe(ReferenceableClass* p)
	{
		if (!HostIsLive(p))
		{
			throw new InvalidOperationException("Only a live object can be linked.");
		}
		return p;
	}

	/// <summary>
	/// Sets the weak link: the link's one word holds its target.
	/// </summary>
	internal static unsafe void ibf(ProxyLink* link, ReferenceableClass* target)
	{
		*(ReferenceableClass**)link = target;
	}

	/// <summary>
	/// Reads the weak link: its target while that lives, else null; a null link reads null.
	/// </summary>
	internal static unsafe ReferenceableClass* ibb(ProxyLink* link)
	{
		if (link == null)
		{
			return null;
		}
		ReferenceableClass* target = *(ReferenceableClass**)link;
		return HostIsLive(target) ? target : null;
	}

	internal static unsafe void igj(ProxyLink* link)
	{
		*(ReferenceableClass**)link = null;
	}

	/// <summary>
	/// Refuses a link that the host already freed; null passes to the caller's own check.
	/// </summary>
	internal static unsafe void validateManagedInstance(void* link)
	{
		RefuseFreed(link);
	}

	/// <summary>
	/// Refuses an object that the host already freed; null passes to the caller's own check.
	/// </summary>
	internal static unsafe void validateNativeInstance(void* p)
	{
		RefuseFreed(p);
	}

	private static unsafe void RefuseFreed(void* p)
	{
		lock (s_heapLock)
		{
			if (s_freedBlocks.Contains((IntPtr)p))
			{
				throw new InvalidOperationException("0x" + ((IntPtr)p).ToString("x") + " was freed.");
			}
		}
	}

	private static unsafe ulong BlockSize(void* p)
	{
		if (!s_blockSizes.TryGetValue((IntPtr)p, out ulong size))
		{
			string state = s_freedBlocks.Contains((IntPtr)p) ? " was already freed." : " is not a block of the host's heap.";
			throw new InvalidOperationException("0x" + ((IntPtr)p).ToString("x") + state);
		}
		return size;
	}

	private static unsafe void DestroyBlock(void* p, string operation)
	{
		lock (s_heapLock)
		{
			BlockSize(p);
			if (!s_destroyedBlocks.Add((IntPtr)p))
			{
				throw new InvalidOperationException("0x" + ((IntPtr)p).ToString("x") + " was already destroyed.");
			}
			AddEvent(p, operation);
		}
	}

	private static unsafe void FreeBlock(void* p, string operation)
	{
		lock (s_heapLock)
		{
			BlockSize(p);
			s_blockSizes.Remove((IntPtr)p);
			s_destroyedBlocks.Remove((IntPtr)p);
			s_freedBlocks.Add((IntPtr)p);
			AddEvent(p, operation);
		}
	}

	private static unsafe void FreeHeldBlock(void* value, string operation)
	{
		void* held = *(void**)value;
		if (held != null)
		{
			FreeBlock(held, operation);
			*(void**)value = null;
		}
	}

	private static unsafe void AddEvent(void* p, string operation)
	{
		if (!s_blockEvents.TryGetValue((IntPtr)p, out List<string> events))
		{
			events = new List<string>();
			s_blockEvents.Add((IntPtr)p, events);
		}
		events.Add(operation);
	}
}
