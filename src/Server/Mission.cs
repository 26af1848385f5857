/*
 * Declares an empty Mission class with only a parameterless constructor.
 */
using UnityEngine;

namespace Server
{
	public class Mission
	{
		public Mission()
		{
		}
	}
}
