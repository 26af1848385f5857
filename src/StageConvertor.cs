/*
 * Attachable component with no behaviour beyond an empty constructor.
 */
using UnityEngine;

[AddComponentMenu("RagTime/Util/StageConvertor")]
public class StageConvertor : MonoBehaviour 
{

	public StageConvertor ()
	{
		
	}
}
