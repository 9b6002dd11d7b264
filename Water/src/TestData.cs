/*
 * An empty MonoBehaviour whose Start does nothing when attached.
 */
using UnityEngine;

public class TestData : MonoBehaviour {

    void Start () {
		
	}
	
}
