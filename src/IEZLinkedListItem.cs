/*
 * Gives an item settable prev and next links of type T.
 */
using UnityEngine;

public interface IEZLinkedListItem<T>
{
	T prev
	{
		set; 
		get; 
	}
	T next
	{
		set; 
		get; 
	}
}
