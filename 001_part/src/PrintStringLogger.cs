/*
 * Writes the given string to the Unity console with a fixed prefix.
 */
using UnityEngine;

public class PrintStringLogger : MonoBehaviour
{
	public void PrintString (System.String theValue)
	{
		Debug.Log("PrintString is called with a value of " + theValue);
	}
}
