/*
 * Base for player modifiable int stat tasks that also serve as fortune tasks: title and name text
 * come from the stat via IFortuneStat, and operation text is built by FortuneCard from Operation
 * and valueB.
 */
using ParadoxNotion.Design;
using NodeCanvas.Framework;

public abstract class SetPlayerStatModifiableIntTask : SetStatModifiableIntTask, IFortuneTask
{
    public IStringLibraryReader GetTitle(FortuneCard.FortuneType a_type, FortuneStringLibrary a_fortuneStringLib)
    {
        // A stat that is not an IFortuneStat gives null here; GetTypeDescription behaves the same,
        // and GetDescriptionParams forwards that value.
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
