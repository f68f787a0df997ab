/*
 * Gives random integers from min inclusive up to max exclusive.
 */
using UnityEngine;

public static class Methods {

	public static int getRandomNumber (int max) {
		return Random.Range(0, max);
	}

	public static int getRandomNumber (int min, int max) {
		return Random.Range(min, max);
	}
}
