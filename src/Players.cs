/*
 * Defines three player groups: Youngs, YoungNAdult and Adults, valued 0 to 2.
 */
using UnityEngine;

public enum Players {
	Youngs,YoungNAdult,Adults
}
