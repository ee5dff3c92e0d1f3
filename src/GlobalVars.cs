/*
 * Holds one static Players reference that any code can reach.
 */
using UnityEngine;

public class GlobalVars : MonoBehaviour {

	public static Players players;

}
