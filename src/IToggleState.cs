/*
 * Tells an implementer through a bool whether it is selected.
 */
using UnityEngine;

public interface IToggleState
{
	void ToggleState(bool isSelect);
}
