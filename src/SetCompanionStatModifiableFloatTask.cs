/*
 * Empty subclass: companion modifiable float tasks inherit everything from
 * SetStatModifiableFloatTask.
 */
using UnityEngine;

public abstract class SetCompanionStatModifiableFloatTask : SetStatModifiableFloatTask
{

}
