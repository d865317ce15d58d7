/*
 * Binds ValueTypeAgent to Card values and adds no members of its own.
 */
using UnityEngine;

public class CardAgent : ValueTypeAgent<Card>
{

}
