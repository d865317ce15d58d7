/*
 * Base for player int stat tasks that also serve as fortune tasks: the stat supplies title and
 * name text through IFortuneStat, and FortuneCard builds operation text from Operation and valueB.
 */
using NodeCanvas.Framework;

public abstract class SetPlayerStatIntTask : SetStatIntTask, IFortuneTask
{
    public IStringLibraryReader GetTitle(FortuneCard.FortuneType a_type, FortuneStringLibrary a_fortuneStringLib)
    {
        // Returns null when the stat lacks IFortuneStat; GetTypeDescription does the same and
        // feeds that result to GetDescriptionParams.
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
