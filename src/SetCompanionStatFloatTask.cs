/// <summary>
/// Adds nothing; companion float stat tasks get all their behaviour from SetStatFloatTask.
/// </summary>
public abstract class SetCompanionStatFloatTask : SetStatFloatTask {

}
