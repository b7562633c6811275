/*
 * Declares one method that takes a single boolean state flag.
 */
using UnityEngine;

public interface TimeAffected
{
	void setDisabledTime(bool state);
}
