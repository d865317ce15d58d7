/*
 * Empty subclass: companion int stat tasks inherit all their behaviour from SetStatIntTask.
 */
using NodeCanvas.Framework;

public abstract class SetCompanionStatIntTask : SetStatIntTask
{

}
