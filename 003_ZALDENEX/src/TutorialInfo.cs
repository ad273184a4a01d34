/*
 * Holds one done flag: Init clears it, Done sets it, and IsDone reads it.
 */
using System.Security.Cryptography;
using UnityEngine;


public class TutorialInfo
{
	// ------------------------- Field
	private bool m_Done;

	// ------------------------- Method

	public TutorialInfo()
	{
	}

	public void Init()
	{
		m_Done = false;
	}

	public bool IsDone()
	{
		return m_Done;
	}

	public void Done()
	{
		m_Done = true;
	}
}
