/*
 * Plain class whose only member is an empty public constructor.
 */
using UnityEngine;

namespace SmartBeat
{
	public class SmartBeatIOSBinding
	{
		public SmartBeatIOSBinding ()
		{
		}
	}
}
