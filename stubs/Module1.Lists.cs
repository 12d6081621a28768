// Stand-in for the CAD host's native core: its lists and sets.
// A native list is an 8-byte slot (XYZListPtr, AnyIndexedSlot, ElementIdListPtr, StringArrayPtr,
// the ToposurfaceData, CurveLoop and PropertyTableEntry lists, IntListListPtr) whose one word
// points to one block of the host's heap that holds the elements one after another; a null word
// is the empty list. The heap knows each block's size, so iba(block) gives the list's end. An
// element that is a list of ints is such a slot too, and an element that is an owned object is an
// 8-byte slot holding it. A native set of ElementIds (crs_impl.ElementIdSetPtr) is a slot that
// points to a head node; a node is 16 bytes, the next node and then the ElementId, and the last
// node points back to the head.
using System;

internal partial class Module1
{
	/// <summary>
	/// Node equality: whether the two nodes are the same node.
	/// </summary>
	internal static unsafe bool hgc(crs.NativeNodeA* node, crs.NativeNodeB* other)
	{
		return (void*)node == (void*)other;
	}

	/// <summary>
	/// The host side: a native list of the given elements, in the slot at list.
	/// </summary>
	internal static unsafe void HostFillList<T>(void* list, T[] elements) where T : unmanaged
	{
		T* block = elements.Length == 0 ? null : (T*)igi((ulong)elements.Length, (ulong)sizeof(T));
		elements.AsSpan().CopyTo(new Span<T>(block, elements.Length));
		*(T**)list = block;
	}

	/// <summary>
	/// The host side: a native list of strings, in the slot at list.
	/// </summary>
	internal static unsafe void HostFillStringList(StringArrayPtr* list, string[] strings)
	{
		AString[] elements = new AString[strings.Length];
		fixed (AString* first = elements)
		{
			for (int i = 0; i < strings.Length; i++)
			{
				fixed (char* chars = strings[i])
				{
					ibd(first + i, chars, null, null, null, null);
				}
			}
		}
		HostFillList(list, elements);
	}

	/// <summary>
	/// The host side: a native set of the given ElementIds, in the slot at set.
	/// </summary>
	internal static unsafe void HostFillElementIdSet(crs_impl.ElementIdSetPtr* set, ElementId[] ids)
	{
		void** head = (void**)igi(1uL, 16uL);
		void** last = head;
		foreach (ElementId id in ids)
		{
			void** node = (void**)igi(1uL, 16uL);
			*(ElementId*)(node + 1) = id;
			*last = node;
			last = node;
		}
		*last = head;
		*(void***)set = head;
	}
}
