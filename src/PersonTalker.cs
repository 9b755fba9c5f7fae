/*
 * Talker subclass that adds an angleMergin field, defaulting to 45.
 */
using UnityEngine;

public class PersonTalker : Talker {

	public float angleMergin = 45;
}
