/*
 * Empty subclass: companion modifiable int tasks inherit everything from SetStatModifiableIntTask.
 */
using UnityEngine;
using NodeCanvas.Framework;

public abstract class SetCompanionStatModifiableIntTask : SetStatModifiableIntTask {

}
