/*
 * Holds a private cost and description with no members that read them.
 */
using UnityEngine;

public class GameReadyItem
{
	private long m_cost;


	private string m_description;

}
