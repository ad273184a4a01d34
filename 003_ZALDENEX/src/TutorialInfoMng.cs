/*
 * Declares a manager class with only an empty parameterless constructor and no state.
 */
using System.Security.Cryptography;
using UnityEngine;


public class TutorialInfoMng
{
	public TutorialInfoMng()
	{
	}
}
