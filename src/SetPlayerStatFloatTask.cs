/*
 * Base for player float stat tasks that also serve as fortune tasks: title and stat-name text come
 * from the stat when it implements IFortuneStat, and operation text comes from FortuneCard using
 * the inherited Operation and valueB.
 */
using NodeCanvas.Framework;

public abstract class SetPlayerStatFloatTask : SetStatFloatTask, IFortuneTask
{
    public IStringLibraryReader GetTitle(FortuneCard.FortuneType a_type, FortuneStringLibrary a_fortuneStringLib)
    {
        // A stat without IFortuneStat gives null here and in GetTypeDescription, and that null is
        // passed on into GetDescriptionParams.
        IFortuneStat fortuneStat = Stat as IFortuneStat;
        if (fortuneStat != null)
        {
            return fortuneStat.GetFortuneTitle(a_type, a_fortuneStringLib);
        }
        return null;
    }

    public IStringLibraryReader GetDescription()
    {
        return FortuneCard.GetOperationString(Operation, valueB.value);
    }

    public object[] GetDescriptionParams(StringLibrary a_stringLibrary)
    {
        return FortuneCard.GetDescriptionParams(Operation, valueB.value, GetTypeDescription(), a_stringLibrary);
    }

    public IStringLibraryReader GetTypeDescription()
    {
        IFortuneStat fortuneStat = Stat as IFortuneStat;
        if (fortuneStat != null)
        {
            return fortuneStat.GetName();
        }
        return null;
    }
}
