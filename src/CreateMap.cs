/*
 * An empty MonoBehaviour: its Start and Update do nothing.
 */
using UnityEngine;

public class CreateMap : MonoBehaviour {
	void Start () {
	
	}
	
	void Update () {
	
	}
}
