/*
 * Declares a manager class with only an empty parameterless constructor and no state.
 */
using UnityEngine;

public class TutorialDataMng
{
	public TutorialDataMng()
	{
	}
}
