/*
 * Holds only empty Start and Update methods, so it does nothing.
 */
using UnityEngine;



public class ScrollBarUI : MonoBehaviour {

	private void Start() {

	}

	private void Update() {

	}

}
