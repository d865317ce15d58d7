/*
 * Binds ValueTypeAgent to float values and adds no members of its own.
 */
using UnityEngine;

public class FloatAgent : ValueTypeAgent<float>
{

}
